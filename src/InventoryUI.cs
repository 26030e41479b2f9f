/*
 * Builds the inventory screen from the shop's item table and the player's inventory, and keeps it
 * in step with both. Start finds the text fields, the list and the slots by name. Update runs
 * FillInventory on the first two frames and refreshes the cash on every frame. FillInventory
 * reuses or creates one list entry per non-instant item kind and quality, and puts active items
 * into their slots. Selecting an entry highlights the free unlocked slots, and Buy pays, adds,
 * saves and refills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The inventory screen: the shop's and the player's items in a list, their description, the
/// cash, and the level-locked slots that make an item active.
/// </summary>
public class InventoryUI : MonoBehaviour
{
    public GameController GameController { get; set; }

    public GameObject InventoryUIItemList { get; set; }

    /// <summary>
    /// The entry being placed into a slot; set while slots are highlighted and null after
    /// DeactivateItemSelection.
    /// </summary>
    public InventoryUIItem ActiveInventoryUIItem { get; set; }

    /// <summary>
    /// Entries are kept across fills and found again by their ItemData, so repeated fills never
    /// create duplicates.
    /// </summary>
    private List<InventoryUIItem> inventoryUIItems = new List<InventoryUIItem>();
    private List<InventoryUIItemSlot> itemSlots = new List<InventoryUIItemSlot>();
    private Text cash;
    private Text itemName;
    private Text itemDescription;
    private Text itemValues;
    /// <summary>
    /// Counts the fill passes run from Update; it stops at 2.
    /// </summary>
    private int fills;

    void Start()
    {
        GameController = GameController.INSTANCE;
        InventoryUIItemList = Utilities.FindTransformByName(transform, "InventoryUIItemList").gameObject;
        cash = Utilities.FindTransformByName(transform, "Cash").GetComponent<Text>();
        itemName = Utilities.FindTransformByName(transform, "ItemName").GetComponent<Text>();
        itemDescription = Utilities.FindTransformByName(transform, "ItemDescription").GetComponent<Text>();
        itemValues = Utilities.FindTransformByName(transform, "ItemValues").GetComponent<Text>();

        // The slots are numbered from 1, in their order on the screen.
        foreach (Transform itemSlot in Utilities.FindTransformByName(transform, "ItemSlots"))
        {
            itemSlots.Add(itemSlot.GetComponent<InventoryUIItemSlot>());
            // Count right after Add is the slot's 1-based position, so the first child gets 1;
            // FillInventory subtracts 1 to map an index back to this list.
            itemSlots[itemSlots.Count - 1].ItemSlotIndex = itemSlots.Count;
        }
    }

    void Update()
    {
        // The entries are made on the first frame; the second fill finds them started, so the owned
        // ones lose their price labels.
        if (fills < 2)
        {
            fills++;
            FillInventory();
        }
        // Cash is redrawn every frame, so a purchase shows at once without a refill.
        cash.text = "Cash: " + GameController.Player.Inventory.Cash;
    }

    /// <summary>
    /// One entry per item kind and quality of the shop; an owned one shows the player's item, how
    /// many there are, and sits in its slot when it has one.
    /// </summary>
    public void FillInventory()
    {
        foreach (List<ItemData> itemDataList in ItemData.ITEMS.Values)
        {
            foreach (ItemData itemData in itemDataList)
            {
                // Instant items never enter the inventory, so they get no entry.
                if (itemData.ItemQuality == ItemQuality.INSTANT)
                {
                    continue;
                }

                List<InventoryItem> owned = new List<InventoryItem>();
                InventoryItem slotted = null;
                foreach (InventoryItem inventoryItem in GameController.Player.Inventory.InventoryItemList)
                {
                    if (inventoryItem.Item == itemData.Item && inventoryItem.ItemQuality == itemData.ItemQuality)
                    {
                        owned.Add(inventoryItem);
                        // With several copies of the same kind and quality, only the first active
                        // one in list order counts as slotted; owned still counts them all.
                        if (inventoryItem.IsActive && slotted == null)
                        {
                            slotted = inventoryItem;
                        }
                    }
                }

                InventoryUIItem inventoryUIItem = GetInventoryUIItem(itemData);
                // The slotted copy wins, then the first owned one, else a new unowned item made
                // from the ItemData so the entry can still show its details. Example: two copies
                // owned, the second active, gives the second copy and Units 2.
                inventoryUIItem.InventoryItem = slotted != null ? slotted : owned.Count > 0 ? owned[0] : new InventoryItem(itemData);
                // An unowned item still shows 1 unit.
                inventoryUIItem.Units = Mathf.Max(1, owned.Count);
                inventoryUIItem.IsBought = owned.Count > 0;
                if (slotted != null)
                {
                    // ItemSlotIndex must lie between 1 and the number of slots, or this index is
                    // out of range.
                    itemSlots[slotted.ItemSlotIndex - 1].SetItem(inventoryUIItem);
                }
            }
        }
    }

    private InventoryUIItem GetInventoryUIItem(ItemData itemData)
    {
        foreach (InventoryUIItem inventoryUIItem in inventoryUIItems)
        {
            // The ItemData getter returns the shared object from ItemData.ITEMS, so reference
            // equality matches the same kind and quality.
            if (inventoryUIItem.InventoryItem.ItemData == itemData)
            {
                return inventoryUIItem;
            }
        }

        GameObject entry = Instantiate(GameController.GameResources.PREFABS["Prefab/Inventory/InventoryUIItem"]);
        entry.name = itemData.Sprite;
        // Passing false keeps the prefab's local layout under the list instead of its world
        // position.
        entry.transform.SetParent(InventoryUIItemList.transform, false);
        Transform itemContent = Utilities.FindTransformByName(entry.transform, "ItemContent");
        Utilities.FindTransformByName(itemContent, "Title").GetComponent<Text>().text = itemData.Name;
        Utilities.FindTransformByName(itemContent, "Price").GetComponent<Text>().text = itemData.price.ToString();
        Utilities.FindTransformByName(itemContent, "Image").GetComponent<Image>().sprite = GameController.SpriteImages.GetSprite(itemData.Sprite);

        InventoryUIItem newInventoryUIItem = entry.GetComponent<InventoryUIItem>();
        newInventoryUIItem.Inventory = this;
        // A placeholder item until FillInventory assigns the owned or slotted one.
        newInventoryUIItem.InventoryItem = new InventoryItem(itemData);
        inventoryUIItems.Add(newInventoryUIItem);
        return newInventoryUIItem;
    }

    public void SetDescription(InventoryItem inventoryItem)
    {
        Color color;
        ColorUtility.TryParseHtmlString(ItemQualityValues.TextColors[inventoryItem.ItemQuality], out color);
        itemName.text = inventoryItem.ItemData.Name;
        itemName.color = color;
        itemDescription.text = inventoryItem.ItemData.Description;
        itemValues.text = inventoryItem.ItemData.Values;
    }

    public void DeactivateAll()
    {
        foreach (InventoryUIItem inventoryUIItem in inventoryUIItems)
        {
            inventoryUIItem.isMarked = false;
            inventoryUIItem.resetTitle();
        }
    }

    /// <summary>
    /// The marked item is offered to the free unlocked slots.
    /// </summary>
    public void ActivateItemSelection(InventoryUIItem inventoryUIItem)
    {
        ActiveInventoryUIItem = inventoryUIItem;
        foreach (InventoryUIItemSlot itemSlot in itemSlots)
        {
            // A slot is offered only if it is unlocked and no active item claims its index; an
            // unlocked slot that holds an active item stays dark.
            itemSlot.IsHighlighted = !itemSlot.IsLocked() && !IsSlotTaken(itemSlot.ItemSlotIndex);
        }
    }

    public void DeactivateItemSelection()
    {
        ActiveInventoryUIItem = null;
        foreach (InventoryUIItemSlot itemSlot in itemSlots)
        {
            itemSlot.IsHighlighted = false;
        }
    }

    /// <summary>
    /// Reads the player's inventory rather than the slot UI, so it reflects the saved state.
    /// </summary>
    private bool IsSlotTaken(int itemSlotIndex)
    {
        foreach (InventoryItem inventoryItem in GameController.Player.Inventory.InventoryItemList)
        {
            if (inventoryItem.IsActive && inventoryItem.ItemSlotIndex == itemSlotIndex)
            {
                return true;
            }
        }
        return false;
    }

    public void Buy(InventoryItem inventoryItem)
    {
        // The price comes from ItemData. The item is added before Save so that the save includes
        // it, and FillInventory runs last so the entry's unit count includes the new copy.
        GameController.Player.Inventory.Cash -= inventoryItem.ItemData.price;
        inventoryItem.IsBought = true;
        GameController.Player.Inventory.AddItem(inventoryItem);
        GameController.Save();
        FillInventory();
    }
}
