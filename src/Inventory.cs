using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Inventory
{
    public int Cash { get; set; }
    public List<InventoryItem> InventoryItemList { get; set; }

    public Inventory()
    {
        InventoryItemList = new List<InventoryItem>();
    }

    public void AddItem(InventoryItem inventoryItem)
    {
        InventoryItemList.Add(inventoryItem);
    }

    public bool HasItem(Item item, ItemQuality itemQuality)
    {
        foreach (InventoryItem inventoryItem in InventoryItemList)
        {
            if (inventoryItem.Item == item && inventoryItem.ItemQuality == itemQuality)
            {
                return true;
            }
        }
        return false;
    }

    public bool IsActive(Item item)
    {
        return GetActiveItem(item) != null;
    }

    public bool IsActive(Item item, ItemQuality itemQuality)
    {
        foreach (InventoryItem inventoryItem in InventoryItemList)
        {
            if (inventoryItem.ItemQuality == itemQuality && IsActive(inventoryItem, item))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the first active item of the kind, for example a revive that has been used up.
    /// Its time is set to zero first, so that the HUD entry holding it sees it expired.
    /// </summary>
    public void Remove(Item item)
    {
        InventoryItem inventoryItem = GetActiveItem(item);
        inventoryItem.TimeLeft = 0;
        InventoryItemList.Remove(inventoryItem);
    }

    /// <summary>
    /// Active items with a duration count down; one whose time is up is gone.
    /// </summary>
    public void UpdateActiveItems()
    {
        for (int i = InventoryItemList.Count - 1; i >= 0; i--)
        {
            InventoryItem inventoryItem = InventoryItemList[i];
            if (inventoryItem.IsActive && inventoryItem.ItemData.Duration > 0)
            {
                inventoryItem.TimeLeft -= Time.deltaTime;
                if (inventoryItem.TimeLeft <= 0)
                {
                    InventoryItemList.RemoveAt(i);
                }
            }
        }
    }

    private InventoryItem GetActiveItem(Item item)
    {
        foreach (InventoryItem inventoryItem in InventoryItemList)
        {
            if (IsActive(inventoryItem, item))
            {
                return inventoryItem;
            }
        }
        return null;
    }

    /// <summary>
    /// An item is active while it sits in a slot and has time left or no duration.
    /// </summary>
    private bool IsActive(InventoryItem inventoryItem, Item item)
    {
        return inventoryItem.Item == item && inventoryItem.IsActive
            && (inventoryItem.ItemData.Duration == 0 || inventoryItem.TimeLeft > 0);
    }
}
