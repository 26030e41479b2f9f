/*
 * Builds the game's whole world in code: a camera, the "GameController" object with its
 * components, and a library of template objects registered with Engine.AddPrefab under path-like
 * keys. Build first resets the engine. It then creates the controller while it is inactive,
 * registers every template through BuildPrefabs and its four builders, and only then activates the
 * controller. The small helpers each attach and set up a group of components. Keys such as
 * "Prefab/HUD/HUD" and child names such as "XPBar" or "EnemySpawner" are the same strings that
 * GameController passes to GameResources.PREFABS, GameObject.Find and its HUD lookups, so renaming
 * one side breaks the match.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part of the game: the scene and the prefabs that the scripts look up, with just the
/// children, names, tags and components that they use. Sprites are blank placeholders.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Fourteen names. Each becomes one blank Sprite in SpriteImages.sprites, in array order.
    /// </summary>
    private static readonly string[] ITEM_SPRITES = new string[]
    {
        "PurpleBooster", "BlueBooster", "InstantX2", "InstantSpread", "BlueIntervalSpread", "PurpleIntervalSpread",
        "BlueSpread", "PurpleSpread", "Revive", "Invulnerable", "BlueXPBoost", "PurpleXPBoost", "BlueMoreCash", "PurpleMoreCash"
    };

    public static void Build()
    {
        // Reset runs before any object is made, so everything below is created after it.
        Engine.Reset();

        GameObject camera = New("Main Camera", null, "MainCamera");
        // The camera stands back at z = -10 from the plane where the stage objects are placed with
        // z = 0.
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        camera.AddComponent<CameraScaler>();

        // The game controller wakes once the prefabs it loads are registered.
        GameObject gameController = New("GameController", null);
        // Unity delays Awake for components added to an inactive object until the object is
        // activated. This lets GameController.Awake find Server and SpriteImages with
        // GetComponent, whatever the order in which they are added.
        gameController.SetActive(false);
        gameController.AddComponent<Server>();
        SpriteImages spriteImages = gameController.AddComponent<SpriteImages>();
        // A new list is assigned and then filled in ITEM_SPRITES order.
        spriteImages.sprites = new List<SpriteImages.SpriteImage>();
        foreach (string sprite in ITEM_SPRITES)
        {
            SpriteImages.SpriteImage spriteImage = new SpriteImages.SpriteImage();
            spriteImage.value = new Sprite(sprite);
            spriteImages.sprites.Add(spriteImage);
        }
        AudioSource music = gameController.AddComponent<AudioSource>();
        // The music is one 180-second clip set to loop.
        music.clip = new AudioClip("Music", 180f);
        music.loop = true;
        gameController.AddComponent<AudioPlayer>().difficultyPitchFactor = 0.05f;
        // GameController is added last, after the components its Awake fetches.
        GameController controller = gameController.AddComponent<GameController>();

        BuildPrefabs(controller);
        // When activated, the controller wakes with every prefab registered. Its Start then
        // instantiates either "Prefab/Stages/StageSelection/Tutorial" or the stage selection by
        // key.
        gameController.SetActive(true);
    }

    /// <summary>
    /// A null tag leaves Unity's default. With worldPositionStays false, a child keeps its local
    /// values, so a fresh child sits at its parent's origin.
    /// </summary>
    private static GameObject New(string name, GameObject parent, string tag = null)
    {
        GameObject gameObject = new GameObject(name);
        if (tag != null)
        {
            gameObject.tag = tag;
        }
        if (parent != null)
        {
            gameObject.transform.SetParent(parent.transform, false);
        }
        return gameObject;
    }

    private static Text Label(GameObject parent, string name, string text)
    {
        // Each label is a child object of its own that carries one Text.
        Text label = New(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    private static Image Picture(GameObject parent, string name)
    {
        return New(name, parent).AddComponent<Image>();
    }

    /// <summary>
    /// The button stores a target and a method name, e.g. "OpenInventory" on the controller names
    /// GameController.OpenInventory.
    /// </summary>
    private static GameObject Clickable(GameObject gameObject, MonoBehaviour target, string method)
    {
        Button button = gameObject.AddComponent<Button>();
        button.target = target;
        button.method = method;
        return gameObject;
    }

    /// <summary>
    /// The script T is added to the new object itself and becomes the button's target. The optional
    /// text is put on that same object, not on a child, so Show prints it on the button's own line.
    /// </summary>
    private static GameObject Clickable<T>(GameObject parent, string name, string method, string text = null) where T : MonoBehaviour
    {
        GameObject gameObject = New(name, parent);
        if (text != null)
        {
            gameObject.AddComponent<Text>().text = text;
        }
        return Clickable(gameObject, gameObject.AddComponent<T>(), method);
    }

    /// <summary>
    /// Returns the root so that a call can register and hand on the object in one expression.
    /// </summary>
    private static GameObject Prefab(string path, GameObject root)
    {
        Engine.AddPrefab(path, root);
        return root;
    }

    /// <summary>
    /// Every body gets the same sprite, trail and respawn components. The gravity scale varies: 0
    /// for floating objects such as enemies and cash, 0.5 for the weapon, 1 for the player.
    /// </summary>
    private static Rigidbody2D Body(GameObject gameObject, float gravityScale)
    {
        Rigidbody2D body = gameObject.AddComponent<Rigidbody2D>();
        body.gravityScale = gravityScale;
        gameObject.AddComponent<SpriteRenderer>();
        gameObject.AddComponent<TrailRenderer>();
        gameObject.AddComponent<respawn>();
        return body;
    }

    private static AudioClip Clip(string name)
    {
        // Every effect clip lasts 1.5 seconds.
        return new AudioClip(name, 1.5f);
    }

    /// <summary>
    /// The clip is named after the name or tag with "Sound" appended, e.g. "Enemy" gives
    /// "EnemySound", and it plays with no offset.
    /// </summary>
    private static AudioEvent.AudioMapping Sound(string nameOrTag)
    {
        AudioEvent.AudioMapping mapping = new AudioEvent.AudioMapping();
        mapping.nameOrTag = nameOrTag;
        mapping.audio = Clip(nameOrTag + "Sound");
        mapping.offset = 0f;
        return mapping;
    }

    /// <summary>
    /// The events list starts empty and each collision name adds one mapping, in order. Called with
    /// no names, as for FinishAudio, both lists stay empty for the caller to fill.
    /// </summary>
    private static void Sounds(GameObject gameObject, params string[] collisions)
    {
        gameObject.AddComponent<AudioSource>();
        AudioEvent audioEvent = gameObject.AddComponent<AudioEvent>();
        audioEvent.events = new List<AudioEvent.AudioMapping>();
        audioEvent.collisions = new List<AudioEvent.AudioMapping>();
        foreach (string collision in collisions)
        {
            audioEvent.collisions.Add(Sound(collision));
        }
    }

    /// <summary>
    /// Every spawn mapping plays a "Spawn" clip at offset 0. units and minHealthPoints are stored
    /// as given.
    /// </summary>
    private static DotSpawner.SpawnMapping Mapping(GameObject gameObjectToSpawn, int units, int minHealthPoints)
    {
        DotSpawner.SpawnMapping mapping = new DotSpawner.SpawnMapping();
        mapping.gameObjectToSpawn = gameObjectToSpawn;
        mapping.units = units;
        mapping.minHealthPoints = minHealthPoints;
        mapping.audioClip = Clip("Spawn");
        mapping.audioClipOffset = 0f;
        return mapping;
    }

    private static DotSpawner Spawner(GameObject gameObject, params DotSpawner.SpawnMapping[] mappings)
    {
        DotSpawner dotSpawner = gameObject.AddComponent<DotSpawner>();
        // The mappings are copied into a new list, so a caller can append more later, as RedEnemy
        // does.
        dotSpawner.spawnMappings = new List<DotSpawner.SpawnMapping>(mappings);
        return dotSpawner;
    }

    private static Damage Hurts(GameObject gameObject, bool destroy, params string[] tags)
    {
        // The tags are copied into a new list. Enemies pass destroy true, while the weapon and the
        // mini weapon pass false.
        Damage damage = gameObject.AddComponent<Damage>();
        damage.targetGameObjectTag = new List<string>(tags);
        damage.destroy = destroy;
        return damage;
    }

    private static void BuildPrefabs(GameController gameController)
    {
        GameObject explosion = New("Explosion", null);
        explosion.AddComponent<ParticleSystem>();
        // The explosion object is given a one-second life.
        explosion.AddComponent<MaxLifeTime>().lifeTime = 1f;
        Prefab("Prefab/Explosion", explosion);

        // The item drop floats with zero gravity and carries a Bounce with speedforce 100.
        GameObject itemDrop = New("ItemDrop", null, "ItemDrop");
        itemDrop.AddComponent<Rigidbody2D>().gravityScale = 0f;
        itemDrop.AddComponent<SpriteRenderer>();
        itemDrop.AddComponent<respawn>();
        itemDrop.AddComponent<Bounce>().speedforce = 100f;
        itemDrop.AddComponent<ItemDrop>();
        // Three trail children sit under one "Trails" parent: green, blue and purple.
        GameObject trails = New("Trails", itemDrop);
        New("GreenTrail", trails).AddComponent<TrailRenderer>();
        New("BlueTrail", trails).AddComponent<TrailRenderer>();
        New("PurpleTrail", trails).AddComponent<TrailRenderer>();
        Prefab("Prefab/Items/ItemDrop", itemDrop);

        BuildPlayPrefabs(gameController);
        BuildHUDPrefabs(gameController);
        BuildInventoryPrefabs();
        BuildStageSelectionPrefabs();
    }

    /// <summary>
    /// The tutorial and the stages, with the player, the weapon and the enemies that their
    /// spawners make.
    /// </summary>
    private static void BuildPlayPrefabs(GameController gameController)
    {
        // Mini weapons float, hurt both enemy tags and live 5 seconds. The weapon's spawner makes
        // three of them at once.
        GameObject miniWeapon = New("MiniWeapon", null, "Weapon");
        Body(miniWeapon, 0f);
        Hurts(miniWeapon, false, "Enemy", "Upgrade Red");
        miniWeapon.AddComponent<MaxCollisions>();
        miniWeapon.AddComponent<MaxLifeTime>().lifeTime = 5f;

        GameObject weapon = New("Weapon", null, "Weapon");
        // The weapon falls at half of normal gravity.
        Body(weapon, 0.5f);
        // The weapon's sounds are its collisions'.
        Spawner(weapon, Mapping(miniWeapon, 3, 1)).spawnMappings[0].audioClip = null;
        weapon.AddComponent<Weapon>();
        Hurts(weapon, false, "Enemy", "Upgrade Red");
        weapon.AddComponent<Turn>();
        // Only red enemies are listed for Destroy on the weapon.
        weapon.AddComponent<Destroy>().gameObjectTags = new List<string>() { "Upgrade Red" };
        // The weapon has collision sounds for "AnyOther" and "Enemy".
        Sounds(weapon, "AnyOther", "Enemy");

        GameObject player = New("Player", null, "Player");
        // The player falls with full gravity and explodes in white.
        Body(player, 1f);
        player.AddComponent<Circle>();
        player.AddComponent<HealthPoints>();
        player.AddComponent<Explosion>().color = Color.white;
        Sounds(player, "AnyOther", "Weapon", "ItemDrop");

        GameObject cash = New("Cash", null, "Cash");
        // Cash floats and disappears after 10 seconds.
        Body(cash, 0f);
        cash.AddComponent<Cash>();
        cash.AddComponent<MaxLifeTime>().lifeTime = 10f;

        GameObject enemy = New("Enemy", null, "Enemy");
        // A plain enemy has 1 health point, gives 1 XP and drops 3 cash.
        Enemy(enemy, cash, 1, 1);
        enemy.AddComponent<Movement>();

        // An enemy that reaches a border turns red; the weapon breaks a red one into enemies.
        GameObject redEnemy = New("RedEnemy", null, "Upgrade Red");
        // A red enemy has 2 health points, gives 3 XP and drops 3 cash through the shared setup.
        // It gains a second mapping that spawns 2 enemies with minHealthPoints 1.
        Enemy(redEnemy, cash, 2, 3).spawnMappings.Add(Mapping(enemy, 2, 1));
        redEnemy.AddComponent<Red_Enemy>();
        redEnemy.AddComponent<Bounce>().move = true;
        // This Border exists for Convert to refer to and for the prefab list. Each stage makes its
        // own "Border" child.
        GameObject border = New("Border", null, "Border");
        // Convert is added here rather than in Enemy because it needs redEnemy, which exists only
        // after the call above. The field name targetGameObect is used as it stands.
        Convert convert = enemy.AddComponent<Convert>();
        convert.fromTag = "Enemy";
        convert.collisionGameObject = border;
        convert.targetGameObect = redEnemy;

        GameObject star = New("Star", null);
        star.AddComponent<SpriteRenderer>();
        star.AddComponent<MaxLifeTime>().lifeTime = 5f;

        // The objects that the spawners and scripts make are prefabs too.
        foreach (GameObject spawned in new GameObject[] { miniWeapon, weapon, player, cash, enemy, redEnemy, border, star })
        {
            // Each object is registered as "Prefab/Objects/" plus its name, e.g.
            // "Prefab/Objects/RedEnemy".
            Prefab("Prefab/Objects/" + spawned.name, spawned);
        }

        // The tutorial is built with freezeUntilPlayerAction false.
        GameObject tutorial = Stage("Tutorial", player, weapon, enemy, star, false);
        // This tag is what GameController.Stage falls back to and what OpenStageSelection destroys
        // by.
        tutorial.tag = "Tutorial";
        tutorial.AddComponent<TutorialController>();
        tutorial.GetComponent<Level>().ingameTutorial = true;
        Label(tutorial, "Tutorial1", "Put a thumb on each half of the screen (A + D).");
        // Only the first hint starts visible; the later ones are created inactive.
        Label(tutorial, "Tutorial2", "Jump against the weapon to touch it.").gameObject.SetActive(false);
        Label(tutorial, "Tutorial3", "The weapon kills the enemies. Thumbs down to go on (A + D).").gameObject.SetActive(false);
        Label(tutorial, "EnemyWarning", "Watch out: enemies hurt you! Thumbs down to go on (A + D).").gameObject.SetActive(false);
        Label(tutorial, "Finish", "Well done! Thumbs down to choose a stage (A + D).").gameObject.SetActive(false);
        GameObject finishAudio = New("FinishAudio", tutorial);
        Sounds(finishAudio);
        // FinishAudio has no collision sounds and one event, "Finish", which plays "FinishSound".
        finishAudio.GetComponent<AudioEvent>().events.Add(Sound("Finish"));
        Prefab("Prefab/Stages/StageSelection/Tutorial", tutorial);

        Prefab("Prefab/Stages/Stage1", Stage("Stage1", player, weapon, enemy, star, true));
        GameObject stage2 = Stage("Stage2", player, weapon, enemy, star, true);
        // transform.Find searches direct children only. It works because Stage puts "GameObjects"
        // directly under the stage.
        GameObject wind = New("Wind", stage2.transform.Find("GameObjects").gameObject);
        // Stage2 adds a "Wind" object with a downward yForce of -0.5, which holds a gravity-free
        // "Leaf" that carries a Move script.
        wind.AddComponent<ContinousForce>().yForce = -0.5f;
        GameObject leaf = New("Leaf", wind);
        leaf.AddComponent<Rigidbody2D>().gravityScale = 0f;
        leaf.AddComponent<Move>();
        Prefab("Prefab/Stages/Stage2", stage2);
    }

    /// <summary>
    /// This setup is shared by both enemy kinds. It returns the spawner so that RedEnemy can append
    /// its mapping.
    /// </summary>
    private static DotSpawner Enemy(GameObject enemy, GameObject cash, int healthPoints, int xp)
    {
        Body(enemy, 0f);
        enemy.AddComponent<HealthPoints>().healthPoints = healthPoints;
        enemy.AddComponent<XP>().xp = xp;
        enemy.AddComponent<Kills>();
        enemy.AddComponent<ItemDropper>();
        Hurts(enemy, true, "Player");
        enemy.AddComponent<Explosion>().color = Color.red;
        Sounds(enemy, "AnyOther", "Weapon");
        // Every enemy's first mapping spawns 3 cash with minHealthPoints 0.
        return Spawner(enemy, Mapping(cash, 3, 0));
    }

    /// <summary>
    /// Every stage has a Canvas, a Level with HUD colours, and a "GameObjects" holder with fixed
    /// local positions: the player spawner at (-2, 0), the weapon spawner at (2, 0), the enemy
    /// spawner at (0, 3) and the border at (0, -5). GameController finds the three spawners with
    /// GameObject.Find by these exact names.
    /// </summary>
    private static GameObject Stage(string name, GameObject player, GameObject weapon, GameObject enemy, GameObject star, bool freezeUntilPlayerAction)
    {
        GameObject stage = New(name, null);
        stage.AddComponent<Canvas>();
        Level level = stage.AddComponent<Level>();
        // The flag is false for the tutorial and true for both stages.
        level.freezeUntilPlayerAction = freezeUntilPlayerAction;
        // These colours are copied onto the HUD by GameController.InitHUD when a stage is opened.
        level.xpBarColor = Color.green;
        level.xpBarBackgroundColor = Color.black;
        level.xpTextColor = Color.white;
        level.hudBackgroundColor = Color.black;
        level.difficultyLevelTextColor = Color.red;
        level.waveTextColor = Color.yellow;
        level.inventoryButtonBackgroundColor = Color.blue;
        level.inventoryButtonTextColor = Color.white;
        level.recordBackgroundColor = Color.black;
        level.recordTextColor = Color.yellow;
        level.timeBackgroundColor = Color.black;
        level.timeTextColor = Color.white;

        New("Background", stage).AddComponent<BackgroundFitter>();
        GameObject gameObjects = New("GameObjects", stage);
        GameObject playerSpawner = New("PlayerSpawner", gameObjects);
        playerSpawner.transform.localPosition = new Vector3(-2, 0, 0);
        playerSpawner.AddComponent<PlayerSpawner>().spriteToSpawn = player;
        GameObject weaponSpawner = New("WeaponSpawner", gameObjects);
        weaponSpawner.transform.localPosition = new Vector3(2, 0, 0);
        weaponSpawner.AddComponent<WeaponSpawner>().spriteToSpawn = weapon;
        GameObject enemySpawner = New("EnemySpawner", gameObjects);
        enemySpawner.transform.localPosition = new Vector3(0, 3, 0);
        enemySpawner.AddComponent<EnemySpawner>().spriteToDuplicate = enemy;
        New("Border", gameObjects, "Border").transform.localPosition = new Vector3(0, -5, 0);
        // "Stars" clones the Star template, which lasts 5 seconds.
        Clone stars = New("Stars", gameObjects).AddComponent<Clone>();
        stars.spriteToDuplicate = star;
        return stage;
    }

    private static void BuildHUDPrefabs(GameController gameController)
    {
        // The children's names are the ones GameController looks up by name inside the HUD, e.g.
        // "XPBar", "ActiveItems" and "Message".
        GameObject hud = New("HUD", null);
        Picture(hud, "HUDBackground");
        Picture(hud, "XPBarBackground");
        Picture(hud, "XPBar");
        Label(hud, "XPText", string.Empty);
        Label(hud, "DifficultyLevel", string.Empty);
        Label(hud, "Wave", string.Empty);
        // The inventory button is the image itself, and pressing it calls
        // GameController.OpenInventory.
        Clickable(Picture(hud, "InventoryButton").gameObject, gameController, "OpenInventory");
        Label(hud, "InventoryButtonText", "Inventory");
        Picture(hud, "RecordBackground");
        Label(hud, "Record", string.Empty);
        Picture(hud, "TimeBackground");
        Label(hud, "Time", string.Empty);
        New("ActiveItems", hud);
        // Both message labels start hidden. GameController.ShowMessage shows one, and UpdateHUD
        // hides both after MESSAGE_SECONDS.
        Label(hud, "Message", string.Empty).gameObject.SetActive(false);
        Label(hud, "FirstItemMessage", string.Empty).gameObject.SetActive(false);
        // "Back" calls GameController.OpenStageSelection.
        Clickable(Label(hud, "Back", "Back to the stages").gameObject, gameController, "OpenStageSelection");
        Prefab("Prefab/HUD/HUD", hud);

        // One copy of this prefab is made for each item shown under the HUD's "ActiveItems".
        GameObject activeItem = New("ActiveItem", null);
        activeItem.AddComponent<ActiveItem>();
        Picture(activeItem, "Image");
        Label(activeItem, "Time", string.Empty);
        Prefab("Prefab/HUD/ActiveItem", activeItem);

        GameObject rateUsNow = New("RateUsNow", null);
        RateUsNow rate = rateUsNow.AddComponent<RateUsNow>();
        Label(rateUsNow, "Question", "Do you like the game? Please rate it!");
        // The three buttons target the RateUsNow script on the prefab's root.
        Clickable(Label(rateUsNow, "Later", "Later").gameObject, rate, "Later");
        Clickable(Label(rateUsNow, "Never", "Never").gameObject, rate, "Never");
        Clickable(Label(rateUsNow, "Rate", "Rate").gameObject, rate, "Rate");
        Prefab("Prefab/HUD/RateUsNow", rateUsNow);
    }

    private static void BuildInventoryPrefabs()
    {
        GameObject inventory = New("Inventory", null, "InventoryUI");
        inventory.AddComponent<InventoryUI>();
        Label(inventory, "Cash", string.Empty);
        New("InventoryUIItemList", inventory).AddComponent<ScrollBlocker>();
        Label(inventory, "ItemName", string.Empty);
        Text description = Label(inventory, "ItemDescription", string.Empty);
        // The description gets a fixed box of 400 by 100.
        description.gameObject.AddComponent<RectTransform>().sizeDelta = new Vector2(400, 100);
        description.gameObject.AddComponent<TextLayoutFitter>();
        Label(inventory, "ItemValues", string.Empty);
        GameObject itemSlots = New("ItemSlots", inventory);
        // There are four slots, named ItemSlot1 to ItemSlot4. Only the fourth asks for player
        // level 5; the others ask for level 1.
        int[] requiredPlayerLevels = new int[] { 1, 1, 1, 5 };
        for (int i = 0; i < requiredPlayerLevels.Length; i++)
        {
            GameObject itemSlot = Clickable<InventoryUIItemSlot>(itemSlots, "ItemSlot" + (i + 1), "SetItem");
            itemSlot.GetComponent<InventoryUIItemSlot>().requiredPlayerLevel = requiredPlayerLevels[i];
            Picture(itemSlot, "Wrapper");
        }
        Clickable<CloseInventory>(inventory, "Close", "Close", "Close");
        Prefab("Prefab/Inventory/Inventory", inventory);

        GameObject item = New("InventoryUIItem", null);
        // The whole item is a button that calls TouchEvent on its own InventoryUIItem.
        Clickable(item, item.AddComponent<InventoryUIItem>(), "TouchEvent");
        GameObject itemContent = Picture(item, "ItemContent").gameObject;
        Label(itemContent, "Title", string.Empty);
        Picture(itemContent, "Image");
        Label(itemContent, "Price", string.Empty);
        Picture(itemContent, "PriceImage");
        Prefab("Prefab/Inventory/InventoryUIItem", item);

        GameObject locked = New("InventoryUIItemSlotLocked", null);
        // The requirement text holds a "{level}" placeholder in braces.
        Label(New("ItemContent", locked), "Requirement", "Level {level}");
        Prefab("Prefab/Inventory/InventoryUIItemSlotLocked", locked);
    }

    private static void BuildStageSelectionPrefabs()
    {
        GameObject stageSelection = New("StageSelection", null, "StageSelection");
        StageSelection selection = stageSelection.AddComponent<StageSelection>();
        // There are two stages. Stage1 needs player level 1 and difficulty 1; Stage2 needs level 2
        // and difficulty 3. Their paths are the keys under which the stage prefabs are registered.
        selection.stages = new List<StageSettings>() { StageSettings("Prefab/Stages/Stage1", 1, 1), StageSettings("Prefab/Stages/Stage2", 2, 3) };
        // The CanvasScaler is added disabled.
        stageSelection.AddComponent<CanvasScaler>().enabled = false;
        Picture(stageSelection, "Background").gameObject.AddComponent<BackgroundFitter>();
        Label(stageSelection, "Title", "Choose a stage").gameObject.AddComponent<PositionTop>();
        Label(stageSelection, "FirstTime", "Touch an unlocked stage to play it.").gameObject.AddComponent<JustFirstTime>();
        // The tutorial button calls OpenTutorial on its own Tutorial script and also carries
        // ShowAfterTutorial.
        Clickable<Tutorial>(stageSelection, "Tutorial", "OpenTutorial", "Tutorial").AddComponent<ShowAfterTutorial>();
        GameObject scroll = New("Scroll", stageSelection);
        scroll.AddComponent<ScrollRect>();
        scroll.AddComponent<LevelTableScroll>();
        GameObject levelTable = New("LevelTable", scroll);
        // The level table has a fixed size of 900 by 1600.
        levelTable.AddComponent<RectTransform>().sizeDelta = new Vector2(900, 1600);
        levelTable.AddComponent<LevelTableFitter>();
        Prefab("Prefab/Stages/StageSelection/StageSelection", stageSelection);

        GameObject stageRow = New("StageRow", null);
        Clickable(stageRow, stageRow.AddComponent<StageSelectionRow>(), "LoadStage");
        GameObject stage = New("Stage", stageRow);
        Picture(stage, "StageInfo");
        New("StageTextWrapper", stage);
        Prefab("Prefab/Stages/StageSelection/StageRow", stageRow);
        // StageColumn is registered as a bare, empty object.
        Prefab("Prefab/Stages/StageSelection/StageColumn", New("StageColumn", null));

        GameObject unlocked = New("UnlockedStage", null);
        Label(unlocked, "StageNumber", string.Empty);
        Label(New("StageRecord", unlocked), "RecordData", string.Empty);
        Prefab("Prefab/Stages/StageSelection/UnlockedStage", unlocked);

        // This variant adds a record template and an empty leaderboard label under "StageRecord".
        GameObject withRecord = New("UnlockedStageWithRecord", null);
        Label(withRecord, "StageNumber", string.Empty);
        GameObject record = New("StageRecord", withRecord);
        Label(record, "RecordData", "Record: difficulty {difficultyLevel} in {duration}");
        Label(record, "LeaderboardData", string.Empty);
        Prefab("Prefab/Stages/StageSelection/UnlockedStageWithRecord", withRecord);

        GameObject locked = New("LockedStage", null);
        Label(locked, "StageNumber", string.Empty);
        GameObject requirements = New("StageRequirements", locked);
        // A locked stage shows both the level requirement and the difficulty requirement as
        // placeholder texts.
        Label(requirements, "RequiredPlayerLevel", "Player level {playerLevel}");
        Label(requirements, "RequiredDifficultyLevel", "Difficulty {difficultyLevel} in the stages before");
        Prefab("Prefab/Stages/StageSelection/LockedStage", locked);

        GameObject inviteFriends = New("InviteFriends", null);
        InviteFriends invite = inviteFriends.AddComponent<InviteFriends>();
        invite.inviteSprite = new Sprite("Invite");
        invite.inviteDefaultSprite = new Sprite("InviteDefault");
        // The whole invite object is the button, and it calls Invite.
        Clickable(inviteFriends, invite, "Invite");
        GameObject wrapper = New("Wrapper", inviteFriends);
        Label(New("Left", wrapper), "PromotionKey", string.Empty);
        Picture(wrapper, "Right");
        Prefab("Prefab/Stages/StageSelection/InviteFriends", inviteFriends);

        GameObject keyActivation = New("PromotionKeyActivation", null);
        // The field sits on a child named "InputField", which Commands' type command can fill by
        // that name.
        New("InputField", keyActivation).AddComponent<InputField>();
        Label(keyActivation, "Validating", string.Empty).gameObject.SetActive(false);
        // "Activate" calls EnterPromotionKey on its own PromotionKey script.
        Clickable<PromotionKey>(keyActivation, "Activate", "EnterPromotionKey", "Activate key");
        Prefab("Prefab/Stages/StageSelection/PromotionKeyActivation", keyActivation);

        GameObject music = New("Music", null);
        // There are two switches, one with enableButton true and one with false.
        MusicSwitch(music, "MusicOn", true);
        MusicSwitch(music, "MusicOff", false);
        Prefab("Prefab/Stages/StageSelection/Music", music);

        GameObject footer = New("Footer", null);
        Clickable<AboutCredits>(footer, "About", "OpenOverlay", "About");
        Clickable<CloseGame>(footer, "CloseGame", "Close", "Close the game");
        Prefab("Prefab/Stages/StageSelection/Footer", footer);

        GameObject about = New("AboutCreditsOverlay", null);
        Label(about, "Credits", "A survival game. Code, art and music by its developers.");
        Clickable<OpenURL>(about, "Website", "openURL", "Website").GetComponent<OpenURL>().url = "https://apps.example/survival";
        // The close script's gameObject field points at the overlay root rather than at the
        // button.
        Clickable<CloseOnClick>(about, "CloseAbout", "Destroy", "Close").GetComponent<CloseOnClick>().gameObject = about;
        Prefab("Prefab/Stages/StageSelection/AboutCreditsOverlay", about);

        GameObject rewards = New("Rewards", null);
        rewards.AddComponent<Rewards>();
        Label(rewards, "Title", "Rewards from your friends!");
        // A child named "Rewards" sits inside the root of the same name. Find("Rewards", 1)
        // returns the root because parents come first.
        New("Rewards", rewards);
        Clickable<CloseRewards>(New("Panel", rewards), "CloseRewards", "Close", "Close");
        Prefab("Prefab/Stages/StageSelection/Rewards", rewards);

        // CashReward and LevelUpReward each hold only a "Value" label, while ItemReward has an
        // image and a name.
        GameObject cashReward = New("CashReward", null);
        Label(cashReward, "Value", string.Empty);
        Prefab("Prefab/Stages/StageSelection/CashReward", cashReward);
        GameObject levelUpReward = New("LevelUpReward", null);
        Label(levelUpReward, "Value", string.Empty);
        Prefab("Prefab/Stages/StageSelection/LevelUpReward", levelUpReward);
        GameObject itemReward = New("ItemReward", null);
        Picture(itemReward, "Image");
        Label(itemReward, "Name", string.Empty);
        Prefab("Prefab/Stages/StageSelection/ItemReward", itemReward);
    }

    private static StageSettings StageSettings(string levelPrefabPath, int requiredPlayerLevel, int requiredDifficultyLevel)
    {
        StageSettings stageSettings = new StageSettings();
        // The screenshot sprite is named after the last path segment, e.g. "Prefab/Stages/Stage2"
        // gives "Stage2".
        stageSettings.screenshot = new Sprite(levelPrefabPath.Substring(levelPrefabPath.LastIndexOf('/') + 1));
        stageSettings.levelPrefabPath = levelPrefabPath;
        stageSettings.requiredPlayerLevel = requiredPlayerLevel;
        stageSettings.requiredDifficultyLevel = requiredDifficultyLevel;
        return stageSettings;
    }

    /// <summary>
    /// Each switch is an image whose click calls Switch on its own MusicButton. Its label reads
    /// "Music on" or "Music off" depending on enableButton.
    /// </summary>
    private static void MusicSwitch(GameObject music, string name, bool enableButton)
    {
        GameObject musicSwitch = Picture(music, name).gameObject;
        MusicButton musicButton = musicSwitch.AddComponent<MusicButton>();
        musicButton.enableButton = enableButton;
        musicButton.enabledColor = Color.white;
        musicButton.disabledColor = Color.black;
        musicButton.enabledTextColor = Color.black;
        musicButton.disabledTextColor = Color.white;
        Clickable(musicSwitch, musicButton, "Switch");
        Label(musicSwitch, "Text", enableButton ? "Music on" : "Music off");
    }
}
