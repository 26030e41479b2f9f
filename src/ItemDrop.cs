/*
 * A collectible dropped in the stage. ItemData must be assigned before Start, which ItemDropper
 * does right after Instantiate. Start sets the sprite from the item's sprite name and keeps only
 * the trail matching its quality. When the player touches it after a short grace period, instant
 * items go to the player's active list and HUD, and other items go to the inventory. A message is
 * shown, and the object destroys itself.
 */
using System;
using UnityEngine;

public class ItemDrop : MonoBehaviour
{

	private GameController gameController;

	public ItemData ItemData
	{
		get; set;
	}

	/// <summary>
	/// Start time used for the pickup grace period.
	/// </summary>
	private float initTime;

	private SpriteRenderer spriteRenderer;

	// Use this for initialization
	void Start()
	{

		gameController = GameController.INSTANCE;

		initTime = Time.time;

		spriteRenderer = GetComponent<SpriteRenderer>();

		spriteRenderer.sprite = GameController.INSTANCE.SpriteImages.GetSprite(ItemData.Sprite);

		var trails = this.transform.Find("Trails");

		// Each case disables the two other trails: green stays for INSTANT, blue for GOOD, purple
		// for EPIC.
		switch (ItemData.ItemQuality)
		{

			case ItemQuality.INSTANT:
				trails.Find("BlueTrail").GetComponent<TrailRenderer>().enabled = false;
				trails.Find("PurpleTrail").GetComponent<TrailRenderer>().enabled = false;
			break;
			case ItemQuality.GOOD:
				trails.Find("GreenTrail").GetComponent<TrailRenderer>().enabled = false;
				trails.Find("PurpleTrail").GetComponent<TrailRenderer>().enabled = false;
			break;
			case ItemQuality.EPIC:
				trails.Find("GreenTrail").GetComponent<TrailRenderer>().enabled = false;
				trails.Find("BlueTrail").GetComponent<TrailRenderer>().enabled = false;
			break;

		}
	}



    // Update is called once per frame
    void Update()
    {

    }

	void OnCollisionEnter2D(Collision2D collision)
	{

		// The 0.5-second delay keeps a drop from being collected the moment it spawns under the
		// player.
		if (Time.time > initTime + 0.5 && "Player".Equals(collision.gameObject.tag))
		{

			// Created for instant items as well, because the collected message takes an
			// InventoryItem.
			var inventoryItem = new InventoryItem(ItemData);

			if (ItemData.ItemQuality == ItemQuality.INSTANT)
			{

				var instantItem = new InstantActiveItem(this.ItemData);
				gameController.Player.InstantActiveItemList.Add(instantItem);
				gameController.AddActiveItemToHUD(instantItem);

			}
			else
			{
				// Only the first non-instant pickup shows the first-item message.
				if (!GameController.INSTANCE.Player.FirstItemCollected)
				{
					GameController.INSTANCE.Player.FirstItemCollected = true;
					GameController.INSTANCE.DisplayFirstItemMessage();
				}

				gameController.Player.Inventory.AddItem(inventoryItem);
			}
			gameController.ShowItemCollectedMessage(inventoryItem);
			Destroy(this.gameObject);
		}

	}
}
