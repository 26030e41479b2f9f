/*
 * Checks the rules behind the jobs one at a time, mostly in a running game started by Game.Play;
 * the first test uses a bare HighScore. The game runs at 60 frames a second: the 600 s XP boost
 * shows 599 after 60 frames. So frame counts below turn into seconds by dividing by 60, and each
 * Play starts again from a deleted save.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that the jobs rest on: records, items, health, XP and cash, waves.
/// </summary>
public class RuleTests
{
    [Fact]
    public void ARecordIsReplacedOnlyWhenBeaten()
    {
        // Records compare difficulty first and duration second. Against (difficulty 3, 40 s), (2,
        // 90 s) loses on difficulty and (3, 30 s) on time, while (3, 50 s) and then (4, 10 s)
        // replace it.
        HighScore highScore = new HighScore();
        Assert.True(highScore.UpdateStageRecord(1, 3, 40f));
        highScore.StageHighScore[1].IsSynced = true;

        Assert.False(highScore.UpdateStageRecord(1, 2, 90f));
        Assert.False(highScore.UpdateStageRecord(1, 3, 30f));
        Assert.True(highScore.StageHighScore[1].IsSynced);

        // A replacing update clears IsSynced, while the rejected updates leave it set.
        Assert.True(highScore.UpdateStageRecord(1, 3, 50f));
        Assert.False(highScore.StageHighScore[1].IsSynced);
        Assert.Equal(50f, highScore.StageHighScore[1].GetStageRecordDuration());
        Assert.True(highScore.UpdateStageRecord(1, 4, 10f));
        Assert.Equal(4, highScore.StageHighScore[1].GetStageRecordDifficultyLevel());
    }

    [Fact]
    public void SlottedItemsAreActiveAndTimedOnesExpireInPlay()
    {
        Game.Play();
        Inventory inventory = Game.Player.Inventory;
        // A boost that is only in the inventory, with no slot, is not active. Slotted items are
        // active, but only at their own quality, so the GOOD XP boost is not active as EPIC.
        inventory.AddItem(new InventoryItem(InventoryItem.GetItemData(Item.CASH_BOOST, ItemQuality.GOOD)));
        Assert.False(inventory.IsActive(Item.CASH_BOOST));

        InventoryItem xpBoost = Game.Slotted(Item.XP_BOOST, ItemQuality.GOOD, 1);
        InventoryItem revive = Game.Slotted(Item.REVIVE, ItemQuality.GOOD, 2);
        Assert.True(inventory.IsActive(Item.XP_BOOST));
        Assert.False(inventory.IsActive(Item.XP_BOOST, ItemQuality.EPIC));

        // Over one second the slotted XP boost drops from 600 to 599. The revive has no time (0),
        // and the unslotted cash boost, first in the list, doesn't count down.
        Game.Run("frames 60");
        Assert.Equal(599f, xpBoost.TimeLeft, 1);
        Assert.Equal(0f, revive.TimeLeft);
        Assert.Equal(600f, inventory.InventoryItemList[0].TimeLeft);

        // With 0.01 s left, one frame (about 0.017 s) ends the boost: it is no longer active and
        // leaves the list, while the untimed revive stays.
        xpBoost.TimeLeft = 0.01f;
        Game.Run("frames 1");
        Assert.False(inventory.IsActive(Item.XP_BOOST));
        Assert.DoesNotContain(xpBoost, inventory.InventoryItemList);
        Assert.True(inventory.IsActive(Item.REVIVE));
    }

    [Fact]
    public void ReviveHealsOnceAndInvulnerableKillsTheEnemiesTouched()
    {
        Game.Play();
        Game.Slotted(Item.REVIVE, ItemQuality.GOOD, 1);
        Game.Controller.InitActiveItems();
        // The enemy's touch uses up the revive instead of ending the round. The player stays in
        // play at 1 health point, and the revive is gone from the slots and from the scene.
        Game.Run("frames 200", "contact Enemy Player");
        Assert.True(Game.Controller.IsPlaying);
        Assert.False(Game.Player.Inventory.IsActive(Item.REVIVE));
        Assert.Empty(GameObject.FindObjectsOfType<ActiveItem>());
        Assert.Equal(1, GameObject.FindGameObjectWithTag("Player").GetComponent<HealthPoints>().healthPoints);

        // With invulnerable slotted, the player's touch kills the enemy for the usual 1 XP and
        // three cash objects. Once invulnerable is removed, and with the revive already used, the
        // next touch ends the round.
        Game.Slotted(Item.INVULNERABLE, ItemQuality.GOOD, 2);
        Game.Run("frames 200", "contact Player Enemy");
        Assert.True(Game.Controller.IsPlaying);
        Assert.Equal(1, Game.Player.XP);
        Assert.Equal(3, GameObject.FindGameObjectsWithTag("Cash").Length);

        Game.Player.Inventory.Remove(Item.INVULNERABLE);
        Game.Run("frames 200", "contact Enemy Player");
        Assert.False(Game.Controller.IsPlaying);
    }

    [Fact]
    public void BoostsDoubleXPAndCashAndXPLevelsUp()
    {
        Game.Play();
        // At XP 9, one kill reaches 10 and levels the player up to 2, with XP starting again at 0;
        // picking up the cash gives 1.
        Game.Player.XP = 9;
        Game.Run("frames 200", "contact Weapon Enemy", "contact Cash Player");
        Assert.Equal(2, Game.Player.Level);
        Assert.Equal(0, Game.Player.XP);
        Assert.Equal(1, Game.Player.Inventory.Cash);

        // The epic XP and cash boosts double both: the next kill gives 2 XP, and the pickup takes
        // the cash from 1 to 3.
        Game.Slotted(Item.XP_BOOST, ItemQuality.EPIC, 1);
        Game.Slotted(Item.CASH_BOOST, ItemQuality.EPIC, 2);
        Game.Run("frames 200", "contact Weapon Enemy", "contact Cash Player");
        Assert.Equal(2, Game.Player.XP);
        Assert.Equal(3, Game.Player.Inventory.Cash);
    }

    [Fact]
    public void WavesComeFasterAndDifficultyRisesWithTime()
    {
        // Wave 1 lasts through frame 1680, and wave 2 comes by frame 1685 (about 28 s) with two
        // enemies. Wave 3 comes 1200 frames later, and by then, about 48 s in, the difficulty is
        // 5.
        Game.Play();
        Assert.Contains("Wave 1", Game.Run("frames 185"));
        Assert.Contains("Wave 1", Game.Run("frames 1495"));
        Assert.Contains("Wave 2", Game.Run("frames 5"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);

        // The round's two waves are over: the next round has three, 20 s apart.
        Assert.Contains("Wave 2", Game.Run("frames 1195"));
        Assert.Contains("Wave 3", Game.Run("frames 5"));
        Assert.Equal(5, Game.Controller.DifficultyLevel);
        Assert.Contains("Difficulty 5", Game.Run());
    }

    [Fact]
    public void BoosterFliesTowardsAHeldFinger()
    {
        Game.Play();
        Rigidbody2D player = GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        // Without a booster, a held touch does not give the player a speed of 4. With the epic
        // booster slotted, and the touch released and made again, the player flies at speed 4 up
        // and to the right, towards (1900, 1000).
        Game.Run("touch 1900 1000", "frames 30");
        Assert.NotEqual(4f, player.velocity.magnitude, 2);

        Game.Slotted(Item.BOOSTER, ItemQuality.EPIC, 1);
        Game.Run("release", "touch 1900 1000", "frames 30");
        Assert.Equal(4f, player.velocity.magnitude, 2);
        Assert.True(player.velocity.x > 0 && player.velocity.y > 0);
    }

    [Fact]
    public void SpreadItemsMakeMiniWeaponsOnIntervalAndCollision()
    {
        Game.Play();
        Game.Slotted(Item.WEAPON_SPREAD_COLLISION, ItemQuality.GOOD, 1);
        // A weapon hit with the collision spread makes three mini weapons beside the main one,
        // four in all.
        Game.Run("frames 200", "contact Weapon Enemy", "frames 5");
        Assert.Equal(4, GameObject.FindGameObjectsWithTag("Weapon").Length);

        // The collision's mini weapons live for a second.
        Game.Run("frames 100");
        Assert.Single(GameObject.FindGameObjectsWithTag("Weapon"));

        // The interval spread comes every 10 s of game time.
        Game.Slotted(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.EPIC, 2);
        // Runs the game to just before 9.9 s of game time; for example, from Time.time 4 that is
        // (9.9 - 4) * 60 = 354 frames. The next 20 frames pass 10 s and bring five mini weapons,
        // six weapons in all.
        Engine.Frames(Mathf.CeilToInt((9.9f - Time.time) * 60));
        Assert.Single(GameObject.FindGameObjectsWithTag("Weapon"));
        Game.Run("frames 20");
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Weapon").Length);

        // With no mapping for the difficulty, the next spread is dropped, and the one after it comes.
        DotSpawner.SpawnMapping mapping = GameObject.Find("Weapon").GetComponent<DotSpawner>().spawnMappings[0];
        // Requiring difficulty 10 leaves the spread of the next 600 frames (10 s) with no mapping.
        // Set back to 1, the following 600 frames bring the six weapons again.
        mapping.minDifficultyLevel = 10;
        Game.Run("frames 600");
        Assert.Single(GameObject.FindGameObjectsWithTag("Weapon"));
        mapping.minDifficultyLevel = 1;
        Game.Run("frames 600");
        Assert.Equal(6, GameObject.FindGameObjectsWithTag("Weapon").Length);
    }

    [Fact]
    public void AnEnemyAtTheBorderTurnsRedAndTheWeaponBreaksItIntoEnemies()
    {
        Game.Play();
        // An enemy that touches the border loses its Enemy tag, and one object tagged Upgrade Red
        // takes its place. The weapon breaks that red enemy into two plain enemies.
        Game.Run("frames 200", "contact Enemy Border", "frames 1");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Enemy"));
        Assert.Single(GameObject.FindGameObjectsWithTag("Upgrade Red"));

        Game.Run("contact Weapon RedEnemy", "frames 20");
        Assert.Empty(GameObject.FindGameObjectsWithTag("Upgrade Red"));
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Enemy").Length);
    }
}
