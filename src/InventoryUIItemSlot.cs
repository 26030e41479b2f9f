/*
 * Manages one slot that an inventory item can be placed into. Start finds the InventoryUI by tag
 * and the slot's Wrapper child. Update adds a locked overlay once when the player's level is below
 * requiredPlayerLevel. For unlocked slots, it recolours the wrapper each frame. While a selected
 * item sits in the slot, it swaps that item's title for "Remove?" or its remaining time. SetItem
 * links an InventoryUIItem to the matching player inventory entry and reparents it into the
 * wrapper. TouchEvent removes the item after "Remove?" has been shown, and otherwise marks the
 * slot selected.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InventoryUIItemSlot : MonoBehaviour
{

    private InventoryUIItem InventoryUIItem
    { get; set; }

	public bool IsHighlighted
	{ get; set; }


    public bool IsSelected
    { get; set; }

    private GameObject wrapper;

    private InventoryUI InventoryUI
    { get; set; }

    private GameObject clearInventoryUIItemSlotInstance;


    private Image wrapperImage;

    /// <summary>
    /// Stops ChangeText from running every frame. A second call would back up the already changed
    /// text, and the original title could not be restored.
    /// </summary>
    private bool textChanged;
    /// <summary>
    /// Set only for items with Duration 0 once "Remove?" is showing; TouchEvent reads it to decide
    /// on removal.
    /// </summary>
    public bool remove;

    public int ItemSlotIndex
    { get; set; }

    /// <summary>
    /// The slot stays locked while this is greater than the player's level; equal levels unlock it.
    /// </summary>
    public int requiredPlayerLevel;
	private bool initialized;

	// Use this for initialization
	void Start()
    {

        // Needs an object tagged "InventoryUI" in the scene, or GetComponent is called on null.
        this.InventoryUI = GameObject.FindGameObjectWithTag("InventoryUI").GetComponent<InventoryUI>();

        foreach (Transform child in this.transform)
        {
            if (child.name.Equals("Wrapper"))
            {

                wrapper = child.gameObject;
                wrapperImage = child.GetComponent<Image>();

                break;


            }

        }




    }

	public bool IsLocked()
	{
		return this.requiredPlayerLevel > InventoryUI.GameController.Player.Level;
	}


	private void ShowClearInventoryUIItemSlot()
    {
        if (clearInventoryUIItemSlotInstance == null && this.InventoryUIItem != null && textChanged == false)
        {
            textChanged = true;
            // Duration 0 marks a non-expiring item, which can only be removed. Timed items show a
            // countdown instead. For example, TimeLeft 125.7 gives minutes 2 and seconds
            // floor(5.7) = 5, shown as "2:05".
            if (InventoryUIItem.InventoryItem.ItemData.Duration == 0f)
            {
                InventoryUIItem.ChangeText("Remove?");
                remove = true;
            }
            else
            {
                float timeLeft = InventoryUIItem.InventoryItem.TimeLeft;
                int minutes = Mathf.FloorToInt(timeLeft / 60F);
                int seconds = Mathf.FloorToInt(timeLeft - minutes * 60);
                string text = string.Format("{0:0}:{1:00}", minutes, seconds);
                InventoryUIItem.ChangeText(text);
            }
        }
    }

    private void HideClearInventoryUIItemSlot()
    {
        if (textChanged && this.InventoryUIItem != null)
        {
            textChanged = false;
            remove = false;

            InventoryUIItem.ShowOriginalText();
        }
    }



    // Update is called once per frame
    void Update()
    {

		// The overlay is built at most once, on the first Update, and the flag keeps it from being
		// instantiated again.
		if (initialized == false)
		{
			if (IsLocked())
			{
				var prefabItemSlotLocked = GameController.INSTANCE.GameResources.PREFABS["Prefab/Inventory/InventoryUIItemSlotLocked"];
				var instanceLocked = GameObject.Instantiate(prefabItemSlotLocked);

				instanceLocked.transform.SetParent(wrapper.transform, false);

				var itemContent = Utilities.FindTransformByName(instanceLocked.transform, "ItemContent");
				var requirement = Utilities.FindTransformByName(itemContent, "Requirement");

				var requirementText = requirement.GetComponent<Text>();
				// The prefab's text holds a "{level}" placeholder that is replaced with the
				// required level.
				requirementText.text = requirementText.text.Replace("{level}", requiredPlayerLevel.ToString());
			}
			initialized = true;
		}

		if (!IsLocked())
		{
			Color color = new Color();

			if (this.IsHighlighted && this.InventoryUIItem == null)
			{
				// Alpha 64 hex (100 of 255) keeps the wrapper translucent; the lighter tint marks
				// a highlighted empty slot.
				ColorUtility.TryParseHtmlString("#E5E5E564", out color);
			}
			else
			{
				ColorUtility.TryParseHtmlString("#00000064", out color);
			}

			// The remove prompt or countdown shows only while a held item is selected; otherwise
			// any swapped title is restored.
			if (this.InventoryUIItem != null && this.IsSelected)
			{
				ShowClearInventoryUIItemSlot();
			}
			else
			{
				HideClearInventoryUIItemSlot();
			}

			this.wrapperImage.color = color;

		}
   	}


	public void SetItem()
	{

		if(IsHighlighted && !IsLocked())
		{


			// Places whichever item InventoryUI holds as active, then refreshes the list so it no
			// longer shows there.
			SetItem(InventoryUI.ActiveInventoryUIItem);

			this.InventoryUI.FillInventory();
		}
	}

	public void SetItem(InventoryUIItem inventoryUIItem)
    {

        // Re-placing the same item is skipped. The first player inventory entry with the same Item
        // and quality receives this slot's index and is marked active.
        if (this.InventoryUIItem != inventoryUIItem && !IsLocked())
        {

            foreach (InventoryItem inventoryItem in this.InventoryUI.GameController.Player.Inventory.InventoryItemList)
            {

                if (inventoryItem.ItemData.Item == inventoryUIItem.InventoryItem.ItemData.Item && inventoryItem.ItemData.ItemQuality == inventoryUIItem.InventoryItem.ItemData.ItemQuality)
                {

                    this.InventoryUIItem = inventoryUIItem;
                    inventoryItem.ItemSlotIndex = this.ItemSlotIndex;

                    // Assigning the slot also makes GameController rebuild active items.
                    this.InventoryUIItem.InventoryUIItemSlot = this;

                    // Passing false to SetParent drops the world position so the item sits in the
                    // slot's layout.
                    this.InventoryUIItem.gameObject.transform.SetParent(this.wrapper.transform, false);
                    inventoryItem.IsActive = true;

                    InventoryUI.DeactivateItemSelection();
                    InventoryUI.DeactivateAll();

                    break;

                }
            }

            // Runs even when no inventory entry matched.
            this.InventoryUI.GameController.InitActiveItems();
        }
    }

    public void TouchEvent()
    {

        if (this.InventoryUIItem != null)
        {
            if (remove)
            {
                // The title is restored before NoItemSlot, which itself calls Reset on this slot.
                HideClearInventoryUIItemSlot();
                this.InventoryUIItem.NoItemSlot();
                this.InventoryUIItem = null;
            }
            else
            {
                this.IsSelected = true;
            }
        }
    }

    /// <summary>
    /// Clears state only; a swapped title is not restored here.
    /// </summary>
    public void Reset()
    {
        remove = false;
        textChanged = false;
        this.InventoryUIItem = null;
		IsHighlighted = false;
        IsSelected = false;
    }
}
