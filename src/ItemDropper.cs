/*
 * Spawns item drops at this object's position when Drop is called. Nothing drops until the player
 * has 5 kills. Before the first item is collected, only the GOOD booster can drop, and only while
 * no other ItemDrop-tagged object exists. After that, every catalogue variant is rolled on its
 * own, so a single call can spawn several drops. Variants that cannot stack and are already owned
 * are skipped. Each spawn is parented under the stage's GameObjects and given its ItemData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ItemDropper : MonoBehaviour
{


	private GameObject itemDropGameObject;
	private GameController gameController;

	/// <summary>
	/// When true, every eligible variant drops, bypassing the roll.
	/// </summary>
	public bool dropNow;

	// Use this for initialization
	void Start()
	{
		this.itemDropGameObject = GameController.INSTANCE.GameResources.PREFABS["Prefab/Items/ItemDrop"];
		this.gameController = GameController.INSTANCE;
	}

	// Update is called once per frame
	void Update()
	{

	}

	public void Drop()
	{

		if (GameController.INSTANCE.Player.Kills < 5) {
			return;
		}

		Vector3 position = this.transform.position;

		foreach (KeyValuePair<Item, List<ItemData>> entry in ItemData.ITEMS)
		{


			foreach (ItemData itemData in entry.Value)
			{


                if (GameController.INSTANCE.Player.FirstItemCollected)
				{

					// Stacking variants are rolled even when owned.
					bool hasItem = !itemData.CollectMultiple && gameController.Player.Inventory.HasItem(itemData.Item, itemData.ItemQuality);

					if (hasItem)
					{
						continue;
					}

					var random = UnityEngine.Random.Range(0, 1000000);

					// Non-instant chances scale by DifficultyLevel times 0.5 from level 2 up, and
					// by DropChanceFactor. For example, the EPIC booster (25) at difficulty 4 and
					// factor 1 needs random below 50, which is 50 in a million.
					if (this.dropNow || random < itemData.DropChance * ((itemData.ItemQuality == ItemQuality.INSTANT || gameController.DifficultyLevel < 2) ? 1 : gameController.DifficultyLevel * 0.5) * (itemData.ItemQuality == ItemQuality.INSTANT ? 1 : gameController.DropChanceFactor))
					{
						GameObject drop = GameObject.Instantiate(itemDropGameObject, position, Quaternion.identity);

						// Passing false to SetParent keeps the spawn coordinates as local
						// coordinates under the stage object.
						drop.transform.SetParent(gameController.Stage.GameObjects.transform, false);


						ItemDrop itemDrop = drop.GetComponent<ItemDrop>();
						itemDrop.ItemData = itemData;
					}
				}
                else
                {
					// The FirstItemCollected flag is unset, so the only candidate is the GOOD
					// booster.
					if (itemData.Item == Item.BOOSTER && itemData.ItemQuality == ItemQuality.GOOD)
					{
						if (GameObject.FindGameObjectsWithTag("ItemDrop").Length == 0)
						{
							GameObject drop = GameObject.Instantiate(itemDropGameObject, position, Quaternion.identity);

							drop.transform.SetParent(gameController.Stage.GameObjects.transform, false);
							ItemDrop itemDrop = drop.GetComponent<ItemDrop>();
							itemDrop.ItemData = itemData;
						}

						// Stops scanning this list once the booster entry is handled; other lists
						// hold no booster.
						break;
					}
				}

			}

		}
	}
}
