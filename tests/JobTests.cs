using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Each job of the game, played from the start through the example's scene.
/// </summary>
public class JobTests
{
    [Fact]
    public void LaunchRegistersANewPlayerAndFindsItSavedNextTime()
    {
        // With the save deleted, the game registers a new player with an ID, a name and a
        // seven-character promotion key, and it opens the first tutorial screen.
        Game.FirstLaunch();
        string uid = Game.Player.UID;
        Assert.NotNull(uid);
        string name = Game.Player.Name;
        Assert.NotNull(name);
        Assert.Equal(7, Game.Player.PromotionKey.Length);
        Assert.Contains("Tutorial1", Game.Run());

        // These changes are made to the live player between launches. After Game.Launch rebuilds
        // the scene, the ID matches the first run, and the name comes back even though it was
        // nulled. The slotted epic booster is still active, and the stage record (stage 1,
        // difficulty 2, 30 s) is marked synced.
        Game.Player.TutorialSuceeded = true;
        Game.Player.Name = null;
        Game.Slotted(Item.BOOSTER, ItemQuality.EPIC, 1);
        Game.Player.HighScore.UpdateStageRecord(1, 2, 30f);
        Game.Launch();
        Assert.Equal(uid, Game.Player.UID);
        Assert.Equal(name, Game.Player.Name);
        Assert.True(Game.Player.Inventory.IsActive(Item.BOOSTER, ItemQuality.EPIC));
        Assert.True(Game.Player.HighScore.StageHighScore[1].IsSynced);
        // Because TutorialSuceeded was kept, the relaunch skips the tutorial and lands on the
        // stage selection.
        string screen = Game.Run();
        Assert.Contains("StageSelection", screen);
        Assert.DoesNotContain("Tutorial1", screen);
    }

    [Fact]
    public void TutorialLeadsToTheStageSelection()
    {
        // The tutorial goes on step by step: a move brings Tutorial2 and touching the weapon
        // brings Tutorial3. After 130 frames (about 2.2 s), another move and 330 frames (5.5 s),
        // the round is running.
        Game.FirstLaunch();
        Assert.Contains("Tutorial2", Game.Run("key A", "key D", "frames 10"));
        Assert.Contains("Tutorial3", Game.Run("contact Player Weapon"));
        Game.Run("frames 130", "key A", "key D", "frames 330");
        Assert.True(Game.Controller.IsPlaying);

        // The enemy's touch brings up a warning and stops time (timeScale 0). After 70 frames and
        // a move, the warning is gone.
        Assert.Contains("EnemyWarning", Game.Run("contact Enemy Player"));
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("EnemyWarning", Game.Run("frames 70", "key A", "key D"));

        // Three kills, each after 200 frames, finish the tutorial. A move then leads to the stage
        // selection with TutorialSuceeded set.
        for (int kill = 0; kill < 3; kill++)
        {
            Game.Run("frames 200", "contact Weapon Enemy");
        }
        Assert.Contains("Finish", Game.Run("frames 2"));
        string screen = Game.Run("key A", "key D", "frames 2");
        Assert.Contains("Choose a stage", screen);
        Assert.True(Game.Player.TutorialSuceeded);

        // The stage's HUD shows a round not yet started, not the tutorial's.
        screen = Game.Run("click StageRow", "frames 2");
        Assert.Contains("\"Difficulty 1\"", screen);
        Assert.Contains("\"Wave 0\"", screen);
        Assert.Contains("Time \"0:00\"", screen);
    }

    [Fact]
    public void StageSelectionShowsTheStagesLockedByLevelAndRecords()
    {
        // A new player with no record sees stage 1 open and stage 2 locked, along with both of
        // stage 2's conditions: player level 2, and difficulty 3 in the earlier stages.
        Game.LaunchPastTutorial();
        string screen = Game.Run();
        Assert.Contains("\"Stage 1\"", screen);
        Assert.Contains("No record yet. Play it now!", screen);
        Assert.Contains("\"Stage 2\"", screen);
        Assert.Contains("Player level 2", screen);
        Assert.Contains("Difficulty 3 in the stages before", screen);
        Assert.Contains("Touch an unlocked stage", screen);
        // The level table is 600 wide, and the scroll view starts at its top-left corner, which is
        // (0, 1) in ScrollRect's normalized coordinates.
        Assert.Equal(600f, GameObject.Find("LevelTable").GetComponent<RectTransform>().sizeDelta.x);
        Assert.Equal(new Vector2(0, 1), GameObject.Find("Scroll").GetComponent<UnityEngine.UI.ScrollRect>().normalizedPosition);

        // The locked stage doesn't open.
        Game.Run("click StageRow 2", "frames 2");
        Assert.Null(Game.Controller.StageGameObject);

        // The Tutorial button leaves the selection and replays the tutorial from its first screen.
        screen = Game.Run("click Tutorial", "frames 2");
        Assert.Contains("Tutorial1", screen);
        Assert.DoesNotContain("Choose a stage", screen);
    }

    [Fact]
    public void AStageIsPlayedInWavesWithXPAndCash()
    {
        // Play leaves a round running on stage 1. After 200 frames the first wave holds exactly
        // one enemy.
        Game.Play();
        Assert.True(Game.Controller.IsPlaying);
        Assert.Contains("Wave 1", Game.Run("frames 200"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Enemy"));

        // One kill gives 1 XP, counts one kill and drops three cash objects; picking up one of
        // them adds 1 cash.
        Assert.Contains("Explosion", Game.Run("contact Weapon Enemy"));
        Assert.Equal(1, Game.Player.XP);
        Assert.Equal(1, Game.Player.Kills);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Cash").Length);
        Game.Run("contact Cash Player");
        Assert.Equal(1, Game.Player.Inventory.Cash);

        // About 10 s into the round (200 + 400 frames), the difficulty is 2 and the music's pitch
        // is 1.05.
        Assert.Contains("Difficulty 2", Game.Run("frames 400"));
        Assert.Equal(1.05f, GameObject.Find("GameController").GetComponent<AudioSource>().pitch, 3);

        // The A key gives a negative x velocity; a touch at x 1800 then turns the player right.
        Game.Run("key A");
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x < 0);
        Game.Run("touch 1800 500");
        Assert.True(GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>().velocity.x > 0);
    }

    [Fact]
    public void GameOverKeepsAndPublishesTheRecordAndStartsANewRound()
    {
        Game.Play();
        Game.Run("frames 200", "contact Enemy Player", "frames 3");
        Assert.False(Game.Controller.IsPlaying);
        Assert.Equal(1, Game.Player.GameCounter);
        Assert.True(Game.Player.HighScore.StageHighScore[1].IsSynced);
        Assert.Equal(1, Game.Controller.Server.Leaderboard.GetWorldRank(1));
        Assert.Contains("Game over!", Game.Run());

        // The new round starts by touching the weapon again.
        Game.Run("contact Player Weapon");
        Assert.True(Game.Controller.IsPlaying);

        // Back shows the record on the stage selection: about 200 frames of play is 3.3 s, shown
        // as 0:03 at difficulty 1.
        string screen = Game.Run("click Back", "frames 3");
        Assert.Contains("World Rank #1", screen);
        Assert.Contains("Record: difficulty 1 in 0:03", screen);
        Assert.DoesNotContain("Touch an unlocked stage", screen);
    }

    [Fact]
    public void RateUsComesAfterFiveGames()
    {
        // Four rounds are lost and each is restarted by touching the weapon, with no prompt;
        // losing the fifth brings up the rate-us screen.
        Game.Play();
        for (int game = 1; game < 5; game++)
        {
            Game.Run("frames 200", "contact Enemy Player", "frames 2", "contact Player Weapon");
        }
        Assert.DoesNotContain("RateUsNow", Game.Run());
        Assert.Contains("RateUsNow", Game.Run("frames 200", "contact Enemy Player", "frames 2"));

        // Printed captures Console.Out during the click, and opening the store link is printed
        // there. Once HasRated is set, losing a sixth round shows no prompt.
        Assert.Contains("Opening URL: https://play.google.com/store", Game.Printed("click Rate"));
        Assert.True(Game.Player.HasRated);
        Assert.DoesNotContain("RateUsNow", Game.Run("contact Player Weapon", "frames 200", "contact Enemy Player", "frames 2"));
    }

    [Fact]
    public void CollectedItemsShowTheirMessagesAndGoToTheInventory()
    {
        // Kills is set to 4, so the next kill is the fifth and drops nothing, and the one after
        // it, the sixth, drops a blue booster.
        Game.Play();
        Game.Player.Kills = 4;
        Game.Run("frames 200", "contact Weapon Enemy");
        Assert.Empty(GameObject.FindGameObjectsWithTag("ItemDrop"));
        Game.Run("frames 200", "contact Weapon Enemy");
        Assert.Equal("BlueBooster", GameObject.FindGameObjectWithTag("ItemDrop").GetComponent<ItemDrop>().ItemData.Sprite);

        // After 40 frames the drop is picked up. Both messages show, and the booster goes to the
        // inventory at GOOD quality but stays inactive with no slot. 200 frames later the message
        // is gone.
        string screen = Game.Run("frames 40", "contact ItemDrop Player");
        Assert.Contains("Your first item!", screen);
        Assert.Contains("Booster collected!", screen);
        Assert.True(Game.Player.Inventory.HasItem(Item.BOOSTER, ItemQuality.GOOD));
        Assert.False(Game.Player.Inventory.IsActive(Item.BOOSTER));
        Assert.DoesNotContain("Booster collected!", Game.Run("frames 200"));
    }

    [Fact]
    public void InstantItemsWorkUntilTheirTimeIsUp()
    {
        // The instant X2 is in the list when InitActiveItems runs; the instant spread is added
        // only afterwards.
        Game.Play();
        Game.Slotted(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.GOOD, 1);
        InstantActiveItem weaponX2 = new InstantActiveItem(InventoryItem.GetItemData(Item.WEAPON_X2, ItemQuality.INSTANT));
        Game.Player.InstantActiveItemList.Add(weaponX2);
        Game.Controller.InitActiveItems();
        Game.Player.InstantActiveItemList.Add(new InstantActiveItem(InventoryItem.GetItemData(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.INSTANT)));

        // The instant spread also takes the slotted spread, and its HUD entry.
        string screen = Game.Run("frames 20");
        Assert.Single(GameObject.FindObjectsOfType<ActiveItem>());
        Assert.Equal(2, GameObject.FindObjectsOfType<Weapon>().Length);
        Assert.Contains("MiniWeapon", screen);
        Assert.Contains("Active items: InstantX2 0:19", screen);
        Assert.Contains("Time \"0:19\"", screen);

        Game.Run("frames 1200");
        Assert.Single(GameObject.FindObjectsOfType<Weapon>());
        Assert.Empty(Game.Player.InstantActiveItemList);
    }

    [Fact]
    public void InventoryBuysPlacesAndRemovesItems()
    {
        Game.Play();
        // 60 cash pays for the blue booster but not the purple one. After the purchase 10 is left,
        // so the blue booster costs 50.
        Game.Player.Inventory.Cash = 60;
        Game.Slotted(Item.XP_BOOST, ItemQuality.GOOD, 2);
        Game.Slotted(Item.REVIVE, ItemQuality.GOOD, 3);
        // The inventory pauses the game (timeScale 0) and hides the stage; Close brings timeScale
        // back to 1.
        string screen = Game.Run("click InventoryButton", "frames 2");
        Assert.Equal(0f, Time.timeScale);
        Assert.DoesNotContain("Stage1", screen);
        Assert.Contains("Cash: 60", screen);
        Assert.Contains("Title \"Booster\"", screen);
        Assert.Contains("Price \"1000\"", screen);
        Assert.Contains("Requirement \"Level 5\"", screen);
        // Clicking an item shows its details; the GOOD XP boost lasts 10:00, the same 600 s that
        // RuleTests finds.
        Assert.Contains("Title \"10:00\"", Game.Run("click BlueXPBoost", "frames 1"));

        // A booster that the cash doesn't cover isn't bought; one that it does is.
        Game.Run("click PurpleBooster", "click PurpleBooster", "click PurpleBooster");
        Assert.False(Game.Player.Inventory.HasItem(Item.BOOSTER, ItemQuality.EPIC));
        // The first click on the blue booster only shows the double-click hint; buying it takes a
        // second click.
        Assert.Contains("Double click to buy", Game.Run("click BlueBooster"));
        Game.Run("click BlueBooster", "click BlueBooster");
        Assert.Equal(10, Game.Player.Inventory.Cash);
        Assert.True(Game.Player.Inventory.HasItem(Item.BOOSTER, ItemQuality.GOOD));
        // Slot 1 is free here (the XP boost is in 2 and the revive in 3), so clicking it places
        // the bought booster.
        Game.Run("click ItemSlot1");
        Assert.True(Game.Player.Inventory.IsActive(Item.BOOSTER, ItemQuality.GOOD));

        // A slotted item asks before it is removed; the second click takes it out of its slot.
        Assert.Contains("Title \"Remove?\"", Game.Run("click Revive", "frames 1"));
        Game.Run("click Revive", "frames 1");
        Assert.False(Game.Player.Inventory.IsActive(Item.REVIVE));

        Assert.Contains("Stage1", Game.Run("click Close", "frames 1"));
        Assert.Equal(1f, Time.timeScale);
        // About 0.5 s after Close, both timed items have ticked: the XP boost shows 9:59 and the
        // booster 4:59, so a GOOD booster runs 300 s.
        Assert.Contains("Active items: BlueXPBoost 9:59 BlueBooster 4:59", Game.Run("frames 30"));
    }

    [Fact]
    public void PromotionKeysOfOtherPlayersActivateOnceAndGiveRewards()
    {
        Game.LaunchPastTutorial();
        string friendsKey = Game.Player.PromotionKey;
        Assert.Contains("\"     " + friendsKey + "\"", Game.Run());

        Game.LaunchPastTutorial();
        // The friend's key works once. A second try, and then the player's own key, are refused,
        // with 200 frames between tries.
        Assert.Contains("Validating \"Success!\"", Game.Run("type InputField " + friendsKey, "click Activate", "frames 2"));
        Game.Run("frames 200");
        Assert.Contains("\"You can't reactivate this key!\"", Game.Run("type InputField " + friendsKey, "click Activate", "frames 2"));
        Game.Run("frames 200");
        Assert.Contains("\"Wrong key!\"", Game.Run("type InputField " + Game.Player.PromotionKey, "click Activate", "frames 2"));

        // The rewards appear when the player comes back from a stage: 500 cash, one level up to
        // level 2 and an epic booster. They cover the level table until CloseRewards is clicked.
        string screen = Game.Run("click StageRow", "frames 2", "click Back", "frames 3");
        Assert.Contains("\" x 500\"", screen);
        Assert.Contains("\"1x Level Up\"", screen);
        Assert.Contains("Name \"Booster\"", screen);
        Assert.DoesNotContain("LevelTable", screen);
        Assert.Equal(500, Game.Player.Inventory.Cash);
        Assert.Equal(2, Game.Player.Level);
        Assert.True(Game.Player.Inventory.HasItem(Item.BOOSTER, ItemQuality.EPIC));

        Assert.Contains("LevelTable", Game.Run("click CloseRewards", "frames 1"));
    }

    [Fact]
    public void WithoutTheServerTheGameIsOffline()
    {
        // A record is set, the key is cleared and the server is stopped before the relaunch. The
        // leaderboard then reads Offline and the key N/A, activating a key gives Service not
        // available, and the typed key is cleared after 200 frames.
        Game.LaunchPastTutorial();
        Game.Player.HighScore.UpdateStageRecord(1, 2, 30f);
        Game.Player.PromotionKey = null;
        Game.Server.Stop();
        try
        {
            Game.Launch();
            Assert.Contains("LeaderboardData \"Offline\"", Game.Run());
            Assert.Contains("PromotionKey \"N/A\"", Game.Run());
            Assert.Contains("Validating \"Service not available\"", Game.Run("type InputField ABCDEFG", "click Activate"));
            Assert.Contains("InputField []", Game.Run("frames 200"));
        }
        finally
        {
            // The server is restarted on the same port because Game is static, and later tests
            // reach it through the same HIGHSCORE_SERVER address.
            Game.StartServer();
        }
    }

    [Fact]
    public void InvitationCarriesTheOwnKey()
    {
        // The invitation is checked on the console: it prints an Android send action whose text
        // carries the player's own key after /!.
        Game.LaunchPastTutorial();
        string printed = Game.Printed("click InviteFriends");
        Assert.Contains("ACTION_SEND", printed);
        Assert.Contains("/!" + Game.Player.PromotionKey, printed);
    }

    [Fact]
    public void MusicSwitchesOffAndOn()
    {
        Game.LaunchPastTutorial();
        AudioSource music = GameObject.Find("GameController").GetComponent<AudioSource>();
        Assert.True(music.isPlaying);
        Game.Run("click MusicOff", "frames 1");
        Assert.False(music.isPlaying);
        Assert.False(Game.Player.PlayMusic);
        Game.Run("click MusicOn", "frames 1");
        Assert.True(music.isPlaying);

        // Music that doesn't start on its own keeps its pitch when it is switched on.
        Scene.Build();
        GameObject.Find("GameController").GetComponent<AudioPlayer>().awakeOnStart = false;
        Engine.Frames(10);
        Assert.True(GameObject.Find("GameController").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(1f, GameObject.Find("GameController").GetComponent<AudioSource>().pitch);
    }

    [Fact]
    public void AboutOverlayOpensItsLinkAndCloses()
    {
        // The website link is checked through the printed URL. CloseGame sets
        // Engine.QuitRequested, and Game.Quit checks that flag to skip calling Application.Quit a
        // second time.
        Game.LaunchPastTutorial();
        Assert.Contains("Credits", Game.Run("click About", "frames 1"));
        Assert.Contains("Opening URL: https://apps.example/survival", Game.Printed("click Website"));
        Assert.DoesNotContain("Credits", Game.Run("click CloseAbout", "frames 1"));
        Game.Run("click CloseGame");
        Assert.True(Engine.QuitRequested);
    }
}
