/*
 * Holds the static catalogue of every item variant, keyed by Item, with one ItemData per quality.
 * Each entry carries a drop weight, a sprite name, display texts, a duration, a price and whether
 * duplicates may drop. The richest constructor also takes a ValueMap and fills "{key}"
 * placeholders in the texts with its numbers. ItemDropper rolls drops from ITEMS, ItemDrop shows
 * the sprite, and the inventory UI reads the price, quality and duration.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public sealed class ItemData
{

	/// <summary>
	/// Together with Item, identifies one catalogue variant; Inventory.HasItem is queried with
	/// both.
	/// </summary>
	public ItemQuality ItemQuality
	{ get; set; }
	/// <summary>
	/// ItemDropper compares this with a random integer from 0 to 999999. At factor 1, 25 means 25
	/// in a million and 30000 means 3%.
	/// </summary>
	public float DropChance
	{ get; set; }
	/// <summary>
	/// Sprite name resolved through SpriteImages.GetSprite when a drop spawns.
	/// </summary>
	public string Sprite
	{ get; set; }
	public string Description
	{ get; set; }
	public string Name
	{ get; set; }
	public string Values
	{ get; set; }

	public Item Item
	{ get; set; }

	/// <summary>
	/// Booster GOOD uses 300 with the text "5 minutes", so durations are seconds. 0 pairs with
	/// "unlimited" texts, and the slot UI shows "Remove?" for it.
	/// </summary>
	public float Duration
	{ get; set; }

	/// <summary>
	/// 0 means usable without buying. The 8-argument constructor leaves it 0, which covers the
	/// instant items.
	/// </summary>
	public int price; 

	/// <summary>
	/// Stays null unless the 11-argument constructor is used.
	/// </summary>
	public Dictionary<string, int> ValueMap
	{ get; set; }

	/// <summary>
	/// When false, ItemDropper stops rolling the variant once the player owns it.
	/// </summary>
	public bool CollectMultiple
	{ get; set; }

	/// <summary>
	/// ItemDropper walks every list here. Before the first pickup, only the GOOD booster entry is
	/// considered.
	/// </summary>
	public static Dictionary<Item, List<ItemData>> ITEMS = new Dictionary<Item, List<ItemData>>()
	{
		{
			Item.BOOSTER, new List<ItemData>(){
				new ItemData(Item.BOOSTER, ItemQuality.EPIC,  25f, "PurpleBooster", "Booster", "Unlimited booster. With this item you'll beat gravity and be able to fly like a rocket.\n\nHold touch to activate.\n\nYou don't have to buy this item, every enemy can drop it!", "Duration: unlimited", 0f, 1000, false),
				new ItemData(Item.BOOSTER, ItemQuality.GOOD, 250f, "BlueBooster", "Booster", "Temproray Booster. With this item you'll beat gravity and be able to fly like a rocket.\n\nHold touch to activate.\n\nYou don't have to buy this item, every enemy can drop it!", "Duration: 5 minutes", 300f, 50, true)}
		},
		{
			Item.WEAPON_X2, new List<ItemData>(){
				new ItemData(Item.WEAPON_X2, ItemQuality.INSTANT, 30000f, "InstantX2", string.Empty,
				string.Empty,  string.Empty, 20f)
			 }
		},
		{
			Item.WEAPON_SPREAD_INTERVAL,
			new List<ItemData>(){
				new ItemData(
					Item.WEAPON_SPREAD_INTERVAL,
					ItemQuality.INSTANT,
					30000f,
					"InstantSpread",
					string.Empty,
				   string.Empty,
				   string.Empty,
				   4f
					),


				new ItemData(
					Item.WEAPON_SPREAD_INTERVAL,
					ItemQuality.GOOD,
					250f,
					"BlueIntervalSpread",
					"Spread (Interval)",
					"Let's your weapon spawn mini weapons in the given interval.\n\nYou don't have to buy this item, every enemy can drop it!",
					"Duration:  {duration}sec\nInterval: {interval} sec\nMini Weapons: {units}",
					60f,
					50,
					false,
					new Dictionary<string, int>()
					{
						{ "duration", 60 },
						{ "interval", 10 },
						{ "units", 5 }
					}
				),

				new ItemData(
					Item.WEAPON_SPREAD_INTERVAL,
					ItemQuality.EPIC,
					25f,
					"PurpleIntervalSpread",
					"Spread (Interval)",
					"Let's your weapon spawn mini weapons in the given interval.\n\nYou don't have to buy this item, every enemy can drop it!",
					"Duration: unlimited\nInterval: {interval} sec\nMini Weapons: {units}",
					0f,
					3000,
					false,
					new Dictionary<string, int>()
					{
						{ "duration", 0 },
						{ "interval", 10 },
						{ "units", 5 }
					}
				)

			}
		},
		{
			Item.WEAPON_SPREAD_COLLISION,
			new List<ItemData>(){
				new ItemData(
					Item.WEAPON_SPREAD_COLLISION,
					ItemQuality.GOOD,
					250f,
					"BlueSpread",
					"Spread (Collision)",
					"Let's your weapon spread mini weapons on every collision with an enemy.\n\nYou don't have to buy this item, every enemy can drop it!",
					"Duration: {duration}sec\nMini Weapons: {units}",
					60f,
					50,
					true,

					new Dictionary<string, int>()
					{
						{ "duration", 60 },
						{ "units", 3}
					}
				),
				new ItemData(
					Item.WEAPON_SPREAD_COLLISION,
					ItemQuality.EPIC,
					25f,
					"PurpleSpread",
					"Spread (Collision)",
					"Let's your weapon spread mini weapons on every collision with an enemy.\n\nYou don't have to buy this item, every enemy can drop it!",
					"Duration: unlimited\nMini Weapons: {units}",
					0f,
					3000,
					false,
					new Dictionary<string, int>()
					{
						{ "duration", 0 },
						{ "units", 3}
					}
				)

			}
		},
		{
			Item.REVIVE, new List<ItemData>(){
				new ItemData(Item.REVIVE, ItemQuality.GOOD,  100f, "Revive", "Revive", "Instead of dying you get healed completely once.\n\nYou don't have to buy this item, every enemy can drop it!",
				string.Empty, 0f, 50, false)
			}
		},
		{
			Item.INVULNERABLE, new List<ItemData>(){
				new ItemData(Item.INVULNERABLE, ItemQuality.GOOD,  100f, "Invulnerable", "Invulnerable", "You are invulnerable and able to destroy enemies yourself.\n\nYou don't have to buy this item, every enemy can drop it!",
				string.Empty, 10f, 50, false)
			}
		},

		{
			Item.XP_BOOST,
			new List<ItemData>(){
				new ItemData(Item.XP_BOOST, ItemQuality.GOOD, 250f, "BlueXPBoost", "XP Boost", "You get twich as much xp. \n\nYou don't have to buy this item, every enemy can drop it!",
				"Duration: {duration}min", 600, 100, true, new Dictionary<string, int>()
					{
						{ "duration", 10 }
					}),
				new ItemData(Item.XP_BOOST, ItemQuality.EPIC,  25f, "PurpleXPBoost", "XP Boost", "You get twich as much xp. \n\nYou don't have to buy this item, every enemy can drop it!",
				"Duration: unlimited", 0f, 5000, false),

			}
		},

		{
			Item.CASH_BOOST,
			new List<ItemData>(){
				new ItemData(Item.CASH_BOOST, ItemQuality.GOOD, 250f, "BlueMoreCash", "More Cash", "Every collected cash counts twice.\n\nYou don't have to buy this item, every enemy can drop it!",
				"Duration: {duration}min", 600, 100, true, new Dictionary<string, int>()
					{
						{ "duration", 10 }
					}),
				new ItemData(Item.CASH_BOOST, ItemQuality.EPIC,  25f, "PurpleMoreCash", "More Cash", "Every collected cash counts twice.\n\nYou don't have to buy this item, every enemy can drop it!",
				"Duration: unlimited", 0f, 5000, false),

			}
		},
	};

	/// <summary>
	/// For instant pickups: no price, collectMultiple false, no ValueMap, and texts kept verbatim.
	/// </summary>
	public ItemData(Item item, ItemQuality itemQuality, float dropChance, string sprite, string name, string description, string values, float duration)
	{
		this.ItemQuality = itemQuality;
		this.DropChance = dropChance;
		this.Sprite = sprite;
		this.Description = description;
		this.Name = name;
		this.Values = values;
		this.Item = item;
		this.Duration = duration;
	}

    /// <summary>
    /// Texts are stored without placeholder substitution, so any "{key}" would remain.
    /// </summary>
    public ItemData(Item item, ItemQuality itemQuality, float dropChance, string sprite, string name, string description, string values, float duration, int price, bool collectMultiple)
	{
		this.ItemQuality = itemQuality;
		this.DropChance = dropChance;
		this.Sprite = sprite;
		this.Description = description;
		this.Name = name;
		this.Values = values;
		this.Item = item;
		this.Duration = duration;

		this.CollectMultiple = collectMultiple;
		this.price = price;
	}

	public ItemData(Item item, ItemQuality itemQuality, float dropChance, string sprite, string name, string description, string values, float duration, int price, bool collectMultiple, Dictionary<string, int> valueMap)
	{
		this.ItemQuality = itemQuality;
		this.DropChance = dropChance;
		this.Sprite = sprite;
		this.Description = description;
		this.Name = name;
		this.Values = values;
		this.Item = item;
		this.Duration = duration;

		this.ValueMap = valueMap;
		this.CollectMultiple = collectMultiple;
		this.price = price;

		// Called last, once ValueMap and all three texts are set; each must be non-null.
		InsertDescriptionValues();
	}

	private void InsertDescriptionValues()
	{

		// Keys missing from a text are ignored by Replace. For example, GOOD interval spread turns
		// "Interval: {interval} sec" into "Interval: 10 sec" and "Mini Weapons: {units}" into
		// "Mini Weapons: 5".
		foreach (KeyValuePair<string, int> entry in this.ValueMap)
		{
			this.Description = this.Description.Replace("{" + entry.Key + "}", entry.Value.ToString());
			this.Values = this.Values.Replace("{" + entry.Key + "}", entry.Value.ToString());
			this.Name = this.Name.Replace("{" + entry.Key + "}", entry.Value.ToString());
		}
	}

}
