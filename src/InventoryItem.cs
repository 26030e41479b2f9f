using UnityEngine;

/// <summary>
/// An owned item. Saved data refers to the item by Item and ItemQuality, so ItemData is looked up
/// in ItemData.ITEMS.
/// </summary>
[System.Serializable]
public class InventoryItem
{
    public Item Item { get; set; }
    public ItemQuality ItemQuality { get; set; }
    public float TimeLeft { get; set; }
    public bool IsActive { get; set; }
    public bool IsBought { get; set; }
    public int ItemSlotIndex { get; set; }

    public InventoryItem(ItemData itemData)
    {
        this.Item = itemData.Item;
        this.ItemQuality = itemData.ItemQuality;
        this.TimeLeft = itemData.Duration;
    }

    public ItemData ItemData
    {
        get { return GetItemData(this.Item, this.ItemQuality); }
    }

    public static ItemData GetItemData(Item item, ItemQuality itemQuality)
    {
        foreach (ItemData itemData in ItemData.ITEMS[item])
        {
            if (itemData.ItemQuality == itemQuality)
            {
                return itemData;
            }
        }
        return null;
    }

    public Sprite GetSprite()
    {
        return GameController.INSTANCE.SpriteImages.GetSprite(this.ItemData.Sprite);
    }
}
