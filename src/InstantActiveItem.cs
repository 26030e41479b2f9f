
/// <summary>
/// An instant item: it works from the moment it is collected until its time is up, and never
/// enters the inventory.
/// </summary>
[System.Serializable]
public class InstantActiveItem : InventoryItem
{
    public bool Consumed { get; set; }

    public InstantActiveItem(ItemData itemData) : base(itemData)
    {
    }
}
