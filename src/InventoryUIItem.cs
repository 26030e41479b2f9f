/*
 * Drives one inventory entry in the UI. Start finds its child objects by name, and Update tints
 * the content image each frame: the quality's highlight colour while marked, fully transparent
 * otherwise. TouchEvent handles taps. The first tap marks the item. Later quick taps on a priced,
 * unbought item buy it. A free or bought item instead opens slot selection through InventoryUI.
 * The unit count is shown as a "(n)" suffix on the title. Inventory must be assigned before
 * InventoryUIItemSlot, because that setter reaches GameController through it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class InventoryUIItem : MonoBehaviour
{

   private GameObject priceGameObject;
	private GameObject priceImageGameObject;

    private Image image;
	private InventoryUIItemSlot _inventoryUIItemSlot;
	private Text text;
	public string textBackup;
	public float lastClick;
	private bool _isBought;

    public InventoryItem InventoryItem
    {
		get; set;
    }

	public bool isMarked { get; set; }

    public InventoryUI Inventory { get; set; }

	/// <summary>
	/// Every assignment, including null from NoItemSlot, makes GameController rebuild its active
	/// items.
	/// </summary>
	public InventoryUIItemSlot InventoryUIItemSlot
	{
		get { return _inventoryUIItemSlot; }
		set
		{
			_inventoryUIItemSlot = value;
			Inventory.GameController.InitActiveItems();
		}
	}

	private int _units = 1;
	public int Units
	{
		get { return _units; }
		set
		{
			// Runs before _units changes because UpdateTextUnits compares the old count with the
			// new one to find the "(n)" suffix to rewrite.
			UpdateTextUnits(value);
			_units = value;
		}
	}

	public bool IsBought
	{
		get { return _isBought; }
		set
		{

			// Buying removes the price objects for good; setting false later does not bring them
			// back.
			if (value == true)
			{
				Destroy(priceGameObject);
				Destroy(priceImageGameObject);
			}

			_isBought = value;
		}
	}
	void Start()
    {

        foreach (Transform child in transform)
        {

            if (child.name == "ItemContent")
            {

                image = child.GetComponent<Image>();

                foreach (Transform child2 in child)
                {
                    if (child2.name == "Title")
                    {
                        this.text = child2.GetComponent<Text>();
                    }
			

					if (child2.name.Equals("Price"))
					{
						priceGameObject = child2.gameObject;
					}

					if (child2.name.Equals("PriceImage"))
					{
						priceImageGameObject = child2.gameObject;
					}
				}
            }
        }

		// Units set before Start could not touch the title because text was still null, so the
		// suffix is applied here. With _units 3 this appends " (3)", since "(3)" is not yet in the
		// title.
		UpdateTextUnits(_units);
    }

    // Update is called once per frame
    void Update()
    {

        Color color = new Color();
        if (isMarked)
        {

			if (this.InventoryUIItemSlot != null)
			{
				// The slot counts as selected only when the item is usable: free (price 0) or
				// bought.
				if (this.InventoryItem.ItemData.price == 0 || IsBought == true)
				{
					InventoryUIItemSlot.IsSelected = true;
				}
			}

            ColorUtility.TryParseHtmlString(ItemQualityValues.HighlightColors[this.InventoryItem.ItemData.ItemQuality], out color);
        }
        else
        {
			if (this.InventoryUIItemSlot != null)
			{
				InventoryUIItemSlot.IsSelected = false;
			}
            // Alpha 00 makes the unmarked background fully transparent.
            ColorUtility.TryParseHtmlString("#ffffff00", out color);
        }

        image.color = color;
    }

	private void UpdateTextUnits(int value)
	{
		if (this.text != null)
		{
			// Example traces: going from 1 to 3 appends " (3)"; going from 3 to 5 swaps "(3)" for
			// "(5)"; going from 3 to 1 removes "(3)". The IndexOf test re-appends when the title
			// was reset and has lost its suffix.
			if (this._units == 1 && value > 1 || this._units > 1 && this.text.text.IndexOf("(" + this._units + ")") <= 0)
			{
				this.text.text = this.text.text + " (" + value + ")";
			}
			else if (this._units > 1 && value > 1)
			{
				this.text.text = this.text.text.Replace("(" + this._units + ")", "(" + value + ")");
			}
			else
			{
				this.text.text = this.text.text.Replace("(" + this._units + ")", string.Empty);
			}
		}
	}

    public void Highlight()
    {
    }

    public void ChangeText(string newText)
    {

        if (this.text != null)
        {
            // The backup lets ShowOriginalText restore the title after the slot shows "Remove?" or
            // a countdown.
            textBackup = this.text.text;
            this.text.text = newText;
        }
    }

    public void ShowOriginalText()
    {
        if (this.textBackup != null)
        {
            this.text.text = this.textBackup;
        }
    }

    public void TouchEvent()
    {
        // Taps on an unmarked item or a priced item go through selection. A tap on a marked free
        // item unmarks it instead.
        if (!this.isMarked || InventoryItem.ItemData.price > 0)
        {

            // lastClick is only recorded by taps while already marked, so the first tap marks and
            // the next one records the time. A tap under 1 second of unscaled time later then
            // buys, e.g. taps at 12.0 and 12.6. Buying also needs neither bought flag set and cash
            // at least the price.
            if (this.isMarked && Time.unscaledTime - this.lastClick < 1 && this.InventoryItem.IsBought == false && this.IsBought == false && Inventory.GameController.Player.Inventory.Cash >= this.InventoryItem.ItemData.price)
            {
                // Cleared so the tap right after a purchase does not count as another quick
                // repeat.
                lastClick = 0f;

                this.Inventory.Buy(this.InventoryItem);

            }
            else if (this.isMarked)
            {
                this.lastClick = Time.unscaledTime;
            }


            this.Inventory.DeactivateAll();
            this.isMarked = true;

            // A usable item that is not yet in a slot starts slot selection. An affordable
            // unbought one shows a buy prompt until resetTitle restores the name.
            if (!this.InventoryItem.IsActive && (this.InventoryItem.ItemData.price == 0 || this.IsBought == true || this.InventoryItem.IsBought == true))
            {

                this.Inventory.ActivateItemSelection(this);
            }
            else
            {

                if (Inventory.GameController.Player.Inventory.Cash >= this.InventoryItem.ItemData.price && this.IsBought == false && this.InventoryItem.IsBought == false)
                {
                    this.text.text = "Double click to buy";
                }
            }


            Inventory.SetDescription(this.InventoryItem);
        }
        else
        {
            this.isMarked = false;
            this.Inventory.DeactivateAll();
        }


        if (this.InventoryUIItemSlot != null)
        {
            // Lets the slot act on the same tap, such as removing its item once "Remove?" is
            // showing.
            this.InventoryUIItemSlot.TouchEvent();
        }
    }

    public void NoItemSlot()
    {
        this.InventoryItem.IsActive = false;

        this.transform.SetParent(Inventory.InventoryUIItemList.transform, false);

        // Reset is called while the slot reference is still set. Nulling it afterwards triggers
        // InitActiveItems through the setter.
        this.InventoryUIItemSlot.Reset();
        this.InventoryUIItemSlot = null;

        this.InventoryItem.ItemSlotIndex = 0;
        this.Inventory.DeactivateAll();
        this.Inventory.FillInventory();
    }

	public void resetTitle()
	{

		if (text != null)
		{
			text.text = InventoryItem.ItemData.Name;
		}
		// Rebuilds the suffix after restoring the name. For example, "Booster" with 2 units
		// becomes "Booster (2)".
		UpdateTextUnits(_units);
	}
}
