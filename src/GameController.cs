/*
 * Runs the game session. On wake it loads the player from a DataContractSerializer file; on start
 * it registers the player with the server and opens the tutorial or the stage selection. While a
 * round is in play, each frame advances the active items, survival time, difficulty level and
 * enemy waves, and every frame refreshes the HUD. GameOver ends a round: it saves, clears the
 * enemies and flags a new round, whose respawns happen in the next Update. OpenInventory and
 * CheckForRewards hide a screen in a single shared slot, and EnableScreen shows it again. Server
 * replies arrive through callbacks that update Player and save.
 */
using System;
using System.IO;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's hub on the scene's "GameController" object: the player and its save, the server,
/// the screens, the rounds with their waves and the HUD.
/// </summary>
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. Commands.Show and any other code reach the controller through it.
    /// </summary>
    public static GameController INSTANCE;

    /// <summary>
    /// The rating prompt appears once at least this many games have passed since the last request.
    /// </summary>
    private const int GAMES_BETWEEN_RATE_REQUESTS = 5;
    /// <summary>
    /// Messages are timed in unscaled time, so they still expire while timeScale is 0.
    /// </summary>
    private const float MESSAGE_SECONDS = 3f;

    public bool UnlockAllStages;
    public float DropChanceFactor = 1f;

    public Player Player { get; private set; }
    public Server Server { get; private set; }
    public GameResources GameResources { get; private set; }
    public SpriteImages SpriteImages { get; private set; }
    public int DifficultyLevel { get; private set; }

    /// <summary>
    /// Backing field of IsPlaying. Its setter resets the round state only when it switches from
    /// false to true.
    /// </summary>
    private bool isPlaying;
    private bool newRound;
    private GameObject stageGameObject;
    private GameObject stageSelection;
    /// <summary>
    /// Holds one screen. A second TakeScreen replaces it, and EnableScreen then shows only the
    /// later one.
    /// </summary>
    private GameObject takenScreen;
    private GameObject hud;
    /// <summary>
    /// Zero means no message is being timed.
    /// </summary>
    private float messageTime;

    /// <summary>
    /// Round state. IsPlaying resets it, and UpdateWaves and UpdateHUD advance and show it.
    /// </summary>
    private float survivedTime;
    private float waveTimer;
    private int wave;
    private int waveOfRound;
    private int waves;
    private int enemiesPerWave;
    private float spawnTimer;

    void Awake()
    {
        INSTANCE = this;
        // Loading in Awake means Start's RegisterPlayer already sees the stored UID.
        Player = Load();
        Server = GetComponent<Server>();
        SpriteImages = GetComponent<SpriteImages>();
        GameResources = new GameResources();
        DifficultyLevel = 1;
    }

    void Start()
    {
        // The UID and name of a new player are saved by the server callback, not here.
        RegisterPlayer();

        if (Player.TutorialSuceeded)
        {
            OpenStageSelection();
        }
        else
        {
            // The tutorial is stored in the field directly, bypassing the StageGameObject setter.
            // No HUD is created, so the hud checks skip every HUD update.
            stageGameObject = Instantiate(GameResources.PREFABS["Prefab/Stages/StageSelection/Tutorial"]);
        }
    }

    void Update()
    {
        // A paused game (inventory open, tutorial messages) doesn't run.
        if (IsPlaying && Time.deltaTime > 0)
        {
            Player.UpdateActiveItems();
            survivedTime += Time.deltaTime;
            // For example, if TimeBetweenDifficultyLevels were 30, then 65 seconds survived gives
            // 1 + 2 = 3.
            DifficultyLevel = 1 + Mathf.FloorToInt(survivedTime / Stage.TimeBetweenDifficultyLevels);
            UpdateWaves();
        }

        // The new round is set up once the old round's objects are gone.
        if (newRound)
        {
            newRound = false;
            // GameObject.Find sees only active objects. These names are the ones Scene.Stage gives
            // the spawners.
            GameObject.Find("PlayerSpawner").GetComponent<PlayerSpawner>().respawn();
            GameObject.Find("WeaponSpawner").GetComponent<WeaponSpawner>().respawn();
        }

        // The HUD is refreshed even while paused, so the texts and message timeouts stay current.
        UpdateHUD();
    }

    void OnApplicationQuit()
    {
        Save();
    }

    /// <summary>
    /// A new player is created on the server, a known one validated; then it gets its promotion
    /// key, the world ranks are loaded and unsynced records published.
    /// </summary>
    private void RegisterPlayer()
    {
        // A null UID means the player has never been registered.
        if (Player.UID == null)
        {
            Server.CreatePlayer(newPlayer =>
            {
                Player.UID = newPlayer.uid;
                Player.Name = newPlayer.name;
                Save();
                InitializeServerData();
            });
        }
        else
        {
            Server.ValidatePlayer(Player.UID, response =>
            {
                // When validation fails, the stored name is kept, but the server data is still
                // loaded.
                if (response.success)
                {
                    Player.Name = response.name;
                }
                InitializeServerData();
            });
        }
    }

    private void InitializeServerData()
    {
        // The stored key, which may still be null, is sent. The key in the reply replaces it and
        // is saved.
        Server.CreateOrUpdatePromotionKey(Player.PromotionKey, Player.UID, newKey =>
        {
            Player.PromotionKey = newKey.key;
            Save();
        });
        // No callback is given.
        Server.InitializeLeaderboard(Player, null);
    }

    private static string SavePath()
    {
        // The save lives in Unity's persistentDataPath.
        return Path.Combine(Application.persistentDataPath, "player.dat");
    }

    private Player Load()
    {
        Player player = new Player();
        if (File.Exists(SavePath()))
        {
            using (FileStream stream = File.OpenRead(SavePath()))
            {
                player = (Player)new DataContractSerializer(typeof(Player)).ReadObject(stream);
            }
        }
        // CheckPlayerData runs on a fresh player as well as on a loaded one.
        player.CheckPlayerData();
        return player;
    }

    public void Save()
    {
        // File.Create truncates an existing file, so each save replaces the whole previous one.
        using (FileStream stream = File.Create(SavePath()))
        {
            new DataContractSerializer(typeof(Player)).WriteObject(stream, Player);
        }
    }

    /// <summary>
    /// The stage or tutorial in play: the one opened, or the tutorial that the stage selection
    /// opened.
    /// </summary>
    public Level Stage
    {
        get
        {
            // The explicit stage wins. The tag search finds a tutorial that was opened without
            // being stored here.
            GameObject stage = stageGameObject != null ? stageGameObject : GameObject.FindGameObjectWithTag("Tutorial");
            return stage == null ? null : stage.GetComponent<Level>();
        }
    }

    /// <summary>
    /// Opening a stage closes the stage selection and shows the HUD of a round not yet started.
    /// </summary>
    public GameObject StageGameObject
    {
        get { return stageGameObject; }
        set
        {
            // The field must be set before InitHUD, whose Stage lookup reads this object's Level.
            // The new HUD is parented to the stage, so destroying the stage removes the HUD with
            // it.
            stageGameObject = value;
            DifficultyLevel = 1;
            survivedTime = 0;
            wave = 0;
            Destroy(stageSelection);

            hud = Instantiate(GameResources.PREFABS["Prefab/HUD/HUD"]);
            hud.transform.SetParent(value.transform, false);
            InitHUD();
        }
    }

    public void OpenStageSelection()
    {
        // Play stops without resetting the round. timeScale returns to 1 in case the inventory had
        // paused it.
        IsPlaying = false;
        Time.timeScale = 1f;
        Destroy(stageGameObject);
        // A tutorial is destroyed whether it was stored in stageGameObject or only found by its
        // tag.
        foreach (GameObject tutorial in GameObject.FindGameObjectsWithTag("Tutorial"))
        {
            Destroy(tutorial);
        }
        stageSelection = Instantiate(GameResources.PREFABS["Prefab/Stages/StageSelection/StageSelection"]);
    }

    /// <summary>
    /// The inventory pauses the game and takes the stage's place until it is closed.
    /// </summary>
    public void OpenInventory()
    {
        // timeScale 0 makes Time.deltaTime 0, which stops Update's play branch while the HUD keeps
        // refreshing.
        Time.timeScale = 0f;
        TakeScreen(stageGameObject);
        Instantiate(GameResources.PREFABS["Prefab/Inventory/Inventory"]);
    }

    private void TakeScreen(GameObject screen)
    {
        takenScreen = screen;
        screen.SetActive(false);
    }

    /// <summary>
    /// Gives back the screen that an overlay took.
    /// </summary>
    public void EnableScreen()
    {
        if (takenScreen != null)
        {
            takenScreen.SetActive(true);
        }
        // Clearing the slot makes a second call do nothing.
        takenScreen = null;
    }

    /// <summary>
    /// Each round starts at difficulty level 1 with the stage's wave settings.
    /// </summary>
    public bool IsPlaying
    {
        get { return isPlaying; }
        set
        {
            // The reset happens only on a false-to-true change, so setting true while already
            // playing keeps progress. The wave settings are copied here, so UpdateWaves changes
            // the copies, not the Level.
            if (value && !isPlaying)
            {
                DifficultyLevel = 1;
                survivedTime = 0;
                waveTimer = 0;
                wave = 0;
                waveOfRound = 0;
                waves = Stage.Waves;
                enemiesPerWave = Stage.EnemiesPerWave;
                spawnTimer = Stage.SpawnTimer;
            }
            isPlaying = value;
        }
    }

    /// <summary>
    /// A wave comes every spawn timer, or sooner when no enemy is left. After a round of waves
    /// the timer shrinks down to its minimum, then the waves get more enemies, and each round has
    /// more waves.
    /// </summary>
    private void UpdateWaves()
    {
        waveTimer += Time.deltaTime;
        bool noEnemies = GameObject.FindGameObjectsWithTag("Enemy").Length == 0;
        // For example, if spawnTimer were 10 and TimeBetweenWavesNoEnemies 2, a wave would come
        // after 10 seconds while enemies live, or after 2 seconds once none are left.
        if (waveTimer < spawnTimer && !(noEnemies && waveTimer >= Stage.TimeBetweenWavesNoEnemies))
        {
            return;
        }

        waveTimer = 0;
        wave++;
        // The spawner is found by name at every wave.
        GameObject.Find("EnemySpawner").GetComponent<EnemySpawner>().spawn(enemiesPerWave);

        waveOfRound++;
        // For example, with waves 3 and WavesIncrease 1, the next round has 4 waves. With
        // spawnTimer 5, SpawnTimerDecrease 2 and MinSpawnTimer 2, the timer goes to 3, then is
        // clamped to 2, and after that enemiesPerWave grows instead.
        if (waveOfRound >= waves)
        {
            waveOfRound = 0;
            waves += Stage.WavesIncrease;
            if (spawnTimer > Stage.MinSpawnTimer)
            {
                spawnTimer = Mathf.Max(Stage.MinSpawnTimer, spawnTimer - Stage.SpawnTimerDecrease);
            }
            else
            {
                enemiesPerWave += Stage.EnemiesPerWaveIncreaseIfMinSpawnTimer;
            }
        }
    }

    public void AddCash(int cash)
    {
        // The cash boost doubles each gain, e.g. 3 becomes 6.
        Player.Inventory.Cash += Player.IsActive(Item.CASH_BOOST) ? 2 * cash : cash;
    }

    public void AddXP(int xp)
    {
        // The threshold is read again after each LevelUp, so it follows the new level. With 25 XP
        // at level 1, the first pass leaves 15, and the loop continues while 15 is at least 10
        // times the new level.
        Player.XP += Player.IsActive(Item.XP_BOOST) ? 2 * xp : xp;
        while (Player.XP >= XPToLevelUp())
        {
            Player.XP -= XPToLevelUp();
            Player.LevelUp();
        }
    }

    private int XPToLevelUp()
    {
        // For example, level 4 needs 40 XP.
        return 10 * Player.Level;
    }

    /// <summary>
    /// Keeps and publishes a beaten record and sets up a new round, which starts when the player
    /// touches the weapon again.
    /// </summary>
    public void GameOver()
    {
        // Play stops first, so survivedTime no longer grows before the record check.
        IsPlaying = false;
        // A record is published only when UpdateStageRecord reports a change and the player has a
        // UID.
        if (Player.HighScore.UpdateStageRecord(Stage.StageIndex, DifficultyLevel, survivedTime) && Player.UID != null)
        {
            Server.InitializeLeaderboard(Player, null);
        }
        Player.GameCounter++;
        // Instant items end with the round. InitActiveItems below then rebuilds the HUD with the
        // slotted items only.
        Player.ClearActiveItemList();
        Save();

        // Both enemy tags are cleared, while other objects such as cash remain.
        foreach (string enemyTag in new string[] { "Enemy", "Upgrade Red" })
        {
            foreach (GameObject enemy in GameObject.FindGameObjectsWithTag(enemyTag))
            {
                Destroy(enemy);
            }
        }
        // This flag hands the respawn of the player and the weapon to the next Update.
        newRound = true;
        InitActiveItems();
        ShowMessage("Message", "Game over! Touch the weapon to play again.", Color.white);

        // For example, with GameCounter 7 and LastRateRequest 2, the difference 5 meets the
        // threshold and the prompt appears.
        if (!Player.HasRated && Player.GameCounter - Player.LastRateRequest >= GAMES_BETWEEN_RATE_REQUESTS)
        {
            Instantiate(GameResources.PREFABS["Prefab/HUD/RateUsNow"]);
        }
    }

    /// <summary>
    /// Rewards are given to the player and shown in an overlay over the stage selection.
    /// </summary>
    public void CheckForRewards()
    {
        // A player without a UID never checks for rewards.
        if (Player.UID == null)
        {
            return;
        }

        Server.CheckForRewards(Player.UID, response =>
        {
            // An empty reply shows no overlay and saves nothing.
            if (response.rewards.Count == 0)
            {
                return;
            }

            Rewards rewards = Instantiate(GameResources.PREFABS["Prefab/Stages/StageSelection/Rewards"]).GetComponent<Rewards>();
            foreach (JSON.Reward reward in response.rewards)
            {
                if (reward.rewardType == "CASH")
                {
                    Player.Inventory.Cash += reward.rewardValue;
                    rewards.AddCash(reward.rewardValue);
                }
                else if (reward.rewardType == "LEVEL_UP")
                {
                    // A LEVEL_UP value is a count, and each step adds one level and one entry to
                    // the overlay.
                    for (int i = 0; i < reward.rewardValue; i++)
                    {
                        Player.LevelUp();
                        rewards.LevelUp();
                    }
                }
                else
                {
                    // An item reward names the item; its value is the item's quality.
                    ItemData itemData = InventoryItem.GetItemData((Item)Enum.Parse(typeof(Item), reward.rewardType), (ItemQuality)reward.rewardValue);
                    Player.Inventory.AddItem(new InventoryItem(itemData));
                    rewards.AddItem(itemData);
                }
            }
            // The player is saved once, after all the rewards are applied.
            Save();
            // The overlay takes the stage selection's place in the single slot that EnableScreen
            // gives back.
            TakeScreen(stageSelection);
        });
    }

    public void ActivatePromotionKey(string key, Server.OnSuccessCallback<JSON.PromotionKeyActivationResponse> callback)
    {
        // The stored UID is sent along with the key.
        Server.ActivatePromotionKey(key, Player.UID, callback);
    }

    private Transform HUDElement(string name)
    {
        // The name is searched within the current HUD, so callers must have a HUD first.
        return Utilities.FindTransformByName(hud.transform, name);
    }

    private Text HUDText(string name)
    {
        return HUDElement(name).GetComponent<Text>();
    }

    private void InitHUD()
    {
        Level stage = Stage;
        HUDElement("HUDBackground").GetComponent<Image>().color = stage.hudBackgroundColor;
        HUDElement("XPBarBackground").GetComponent<Image>().color = stage.xpBarBackgroundColor;
        HUDElement("XPBar").GetComponent<Image>().color = stage.xpBarColor;
        HUDText("XPText").color = stage.xpTextColor;
        HUDText("DifficultyLevel").color = stage.difficultyLevelTextColor;
        HUDText("Wave").color = stage.waveTextColor;
        HUDElement("InventoryButton").GetComponent<Image>().color = stage.inventoryButtonBackgroundColor;
        HUDText("InventoryButtonText").color = stage.inventoryButtonTextColor;
        HUDElement("RecordBackground").GetComponent<Image>().color = stage.recordBackgroundColor;
        HUDText("Record").color = stage.recordTextColor;
        HUDElement("TimeBackground").GetComponent<Image>().color = stage.timeBackgroundColor;
        HUDText("Time").color = stage.timeTextColor;
        InitActiveItems();
    }

    private void UpdateHUD()
    {
        if (hud == null)
        {
            return;
        }

        HUDText("XPText").text = "Level " + Player.Level + "  " + Player.XP + "/" + XPToLevelUp() + " XP";
        // The float cast avoids integer division, so 15 of 20 XP scales the bar to 0.75 wide
        // instead of 0.
        HUDElement("XPBar").localScale = new Vector3((float)Player.XP / XPToLevelUp(), 1, 1);
        HUDText("DifficultyLevel").text = "Difficulty " + DifficultyLevel;
        HUDText("Wave").text = "Wave " + wave;
        HUDText("Time").text = Utilities.NiceTime(survivedTime);

        HighScoreData record;
        // Records are looked up by the current stage's StageIndex.
        if (Player.HighScore.StageHighScore.TryGetValue(Stage.StageIndex, out record))
        {
            HUDText("Record").text = "Record: " + record.GetStageRecordDifficultyLevel() + " / " + Utilities.NiceTime(record.GetStageRecordDuration());
        }
        else
        {
            HUDText("Record").text = "Record: -";
        }

        // Both message labels are hidden together, MESSAGE_SECONDS after the latest message was
        // shown.
        if (messageTime > 0 && Time.unscaledTime - messageTime > MESSAGE_SECONDS)
        {
            messageTime = 0;
            HUDElement("Message").gameObject.SetActive(false);
            HUDElement("FirstItemMessage").gameObject.SetActive(false);
        }
    }

    private void ShowMessage(string name, string message, Color color)
    {
        if (hud == null)
        {
            return;
        }

        Text text = HUDText(name);
        text.text = message;
        text.color = color;
        text.gameObject.SetActive(true);
        // A new message restarts the shared timeout.
        messageTime = Time.unscaledTime;
    }

    public void ShowItemCollectedMessage(InventoryItem inventoryItem)
    {
        // Instant items have no name and show no message.
        ItemData itemData = inventoryItem.ItemData;
        if (itemData.Name.Length > 0)
        {
            Color color;
            ColorUtility.TryParseHtmlString(ItemQualityValues.TextColors[itemData.ItemQuality], out color);
            ShowMessage("Message", itemData.Name + " collected!", color);
        }
    }

    public void DisplayFirstItemMessage()
    {
        ShowMessage("FirstItemMessage", "Your first item! Open the inventory and place it in a slot to use it.", Color.white);
    }

    private ActiveItem NewActiveItem()
    {
        GameObject activeItem = Instantiate(GameResources.PREFABS["Prefab/HUD/ActiveItem"]);
        // New entries go under the HUD's "ActiveItems" child and keep their local layout.
        activeItem.transform.SetParent(HUDElement("ActiveItems"), false);
        return activeItem.GetComponent<ActiveItem>();
    }

    public void AddActiveItemToHUD(InstantActiveItem instantActiveItem)
    {
        // Without a HUD, as in the tutorial, nothing is added.
        if (hud != null)
        {
            NewActiveItem().SetItem(instantActiveItem);
        }
    }

    /// <summary>
    /// Shows every item in a slot and every instant item in play.
    /// </summary>
    public void InitActiveItems()
    {
        if (hud == null)
        {
            return;
        }

        // Destroy takes effect at the end of the frame, so removing children inside this loop does
        // not disturb it.
        foreach (Transform activeItem in HUDElement("ActiveItems"))
        {
            Destroy(activeItem.gameObject);
        }
        foreach (InventoryItem inventoryItem in Player.Inventory.InventoryItemList)
        {
            if (inventoryItem.IsActive)
            {
                NewActiveItem().SetItem(inventoryItem);
            }
        }
        foreach (InstantActiveItem instantActiveItem in Player.InstantActiveItemList)
        {
            // This goes through AddActiveItemToHUD, which checks the HUD again for each item.
            AddActiveItemToHUD(instantActiveItem);
        }
    }
}
