using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows one active item's icon and remaining time, and removes itself when the timer runs out.
/// </summary>
public class ActiveItem : MonoBehaviour
{
    private bool initialized = false;

    private InventoryItem inventoryItem = null;
    private InstantActiveItem activeItem = null;
    private Text time;
    private Image image;

    // Use this for initialization
    void Start()
    {
        // Children are matched by exact name, so a renamed "Image" or "Time" child leaves that
        // field null.
        foreach (Transform child in this.transform)
        {
            if (child.name.Equals("Image"))
            {
                image = child.GetComponent<Image>();
            }
            else if (child.name.Equals("Time"))
            {
                time = child.GetComponent<Text>();
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

        // The setup runs in the first Update rather than in Start, so SetItem can be called after
        // instantiation and before the first frame.
        if (!initialized)
        {
            if (inventoryItem != null)
            {
                image.sprite = inventoryItem.GetSprite();
                
                // An item without a duration shows no time.
                if (inventoryItem.ItemData.Duration <= 0)
                {
                    time.text = string.Empty;
                }
            }
            else if (activeItem != null)
            {
                image.sprite = activeItem.GetSprite();

                // An item without a duration shows no time.
                if (activeItem.ItemData.Duration <= 0)
                {
                    time.text = string.Empty;
                }
            }

            this.initialized = true;
        }

        // An inventory item wins over an instant item if both are set; with neither set, the entry
        // destroys itself on the next frame.
        if (inventoryItem != null)
        {
            // The time left is shown, and the entry is removed when it runs out.
            if (inventoryItem.ItemData.Duration > 0)
            {
                time.text = Utilities.NiceTime(inventoryItem.TimeLeft);
                if (inventoryItem.TimeLeft <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else if (activeItem != null)
        {
            // The time left is shown, and the entry is removed when it runs out.
            if (activeItem.ItemData.Duration > 0)
            {
                time.text = Utilities.NiceTime(activeItem.TimeLeft);
                if (activeItem.TimeLeft <= 0)
                {
                    Destroy(this.gameObject);
                }
            }
        }
        else
        {
            Destroy(this.gameObject);
        }


    }

    /// <summary>
    /// Only one item should be set; a call after the first frame does not update the sprite because
    /// initialized is already true.
    /// </summary>
    public void SetItem (InventoryItem inventoryItem)
    {
        this.inventoryItem = inventoryItem;
    }

    public void SetItem(InstantActiveItem activeItem)
    {
        this.activeItem = activeItem;
    }

}
