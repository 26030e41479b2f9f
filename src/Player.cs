/*
 * Serializable player profile holding XP, level, inventory, timed instant items, high score,
 * identity, counters and settings. CheckPlayerData fills null members and sets first-time
 * defaults; the constructor calls it, and it is public so it can run again. Item checks look at
 * the Inventory first and then at InstantActiveItemList. UpdateActiveItems counts timed entries
 * down each frame and drops expired ones before the Inventory runs its own update.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Player
{
    public int XP { get; set; }
    public Inventory Inventory { get; set; }
    public List<InstantActiveItem> InstantActiveItemList { get; set; }
    public int Level { get; set; }
    public HighScore HighScore { get; set; }
    public string UID { get; set; }


    public string Name { get; set; }


    public int GameCounter { get; set; }
    public int LastRateRequest { get; set; }
    public bool HasRated { get; set; }

    public string PromotionKey { get; set; }
    public bool FirstItemCollected { get; set; }
    public int Kills { get; set; }
    public bool TutorialSuceeded { get; set; }
    public bool PlayMusic { get; set; }

    public Player()
    {
        CheckPlayerData();
    }

    //In case of changes in the serialized classes
    public void CheckPlayerData()
    {
        if (Inventory == null)
        {
            Inventory = new Inventory();
        }

        if (InstantActiveItemList == null)
        {
            InstantActiveItemList = new List<InstantActiveItem>();
        }

        if (HighScore == null)
        {
            HighScore = new HighScore();
        }

        // Level 0 is treated as new data: Level becomes 1 and music is switched on, and once Level
        // is non-zero a saved PlayMusic of false is left as it is.
        if (Level == 0)
        {
            Level = 1;

            PlayMusic = true;//just in the very beginning
        }
    }

    public void AddKill()
    {
        Kills++;
    }

    /// <summary>
    /// True if the Inventory reports the item active, or if any timed instant entry holds the same
    /// item, whatever its quality.
    /// </summary>
    public bool IsActive(Item item)
    {
        if(Inventory.IsActive(item))
        {
            return true;
        }

        foreach(InstantActiveItem instantActiveItem in InstantActiveItemList)
        {
            if(instantActiveItem.ItemData.Item == item)
            {
                return true;
            }
        }

        return false;
    }

    public void LevelUp()
    {
        Level++;
    }

    /// <summary>
    /// Same search as IsActive(item), except that an instant entry must also match itemQuality.
    /// </summary>
    public bool IsActive(Item item, ItemQuality itemQuality)
    {
        if (Inventory.IsActive(item, itemQuality))
        {
            return true;
        }

        foreach (InstantActiveItem instantActiveItem in InstantActiveItemList)
        {
            if (instantActiveItem.ItemData.Item == item && instantActiveItem.ItemData.ItemQuality == itemQuality)
            {
                return true;
            }
        }

        return false;
    }

    //Update active items methods
    public void UpdateActiveItems()
    {
        // Iterating backward lets RemoveAt drop an entry without shifting the entries not yet
        // visited.
        for (int i = InstantActiveItemList.Count - 1; i >= 0; i--)
        {
            InstantActiveItem instantActiveItem = InstantActiveItemList[i];
            // Time.deltaTime is scaled time, so the entries do not run down while Time.timeScale
            // is 0.
            instantActiveItem.TimeLeft -= Time.deltaTime;
             
            // For example, TimeLeft 0.01 with a frame delta of 0.016 drops to -0.006, so the entry
            // is removed this frame.
            if (instantActiveItem.TimeLeft <= 0)
            {
                InstantActiveItemList.RemoveAt(i);
            }
        }

        Inventory.UpdateActiveItems();
    }

    public void ClearActiveItemList()
    {
        InstantActiveItemList.Clear();
    }

    public void RemoveItem(Item item)
    {
        // Removes every instant entry for the item, whatever its quality, then removes the item
        // from the Inventory if it is active there.
        for (int i = InstantActiveItemList.Count - 1; i >= 0; i--)
        {
            InstantActiveItem instantActiveItem = InstantActiveItemList[i];
            if(instantActiveItem.ItemData.Item == item)
            {
                instantActiveItem.TimeLeft = 0;
                InstantActiveItemList.RemoveAt(i);
            }
        }

        if(Inventory.IsActive(item))
        {
            Inventory.Remove(item);
        }
    }

    /// <summary>
    /// Collects the unconsumed INSTANT-quality entries of the item into a new list; because of the
    /// backward loop, they come out in reverse order of InstantActiveItemList.
    /// </summary>
    public List<InstantActiveItem> GetUnconsumedInstantItems(Item item)
    {
        List<InstantActiveItem> instantActiveItems = new List<InstantActiveItem>();


        for (int i = InstantActiveItemList.Count - 1; i >= 0; i--)
        {
            InstantActiveItem instantActiveItem = InstantActiveItemList[i];
            if(instantActiveItem.ItemData.ItemQuality == ItemQuality.INSTANT && instantActiveItem.ItemData.Item == item && !instantActiveItem.Consumed)
            {
                instantActiveItems.Add(instantActiveItem);
            }
        }

        return instantActiveItems;
    }

}
