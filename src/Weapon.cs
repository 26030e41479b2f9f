/*
 * Drives the weapon each frame from the player's active items. An instant spread item fires one
 * burst of eight dots and is removed on the next frame, while GOOD or EPIC spread items fire dots
 * at an interval read from ItemData. Each unconsumed instant double item clones the weapon, and a
 * clone destroys itself once its item's time runs out. Touching the player can start the game or
 * notify the tutorial, and hits on enemies can spray dots.
 */
using UnityEngine;
using System.Collections.Generic;

public class Weapon : MonoBehaviour {
	
	public bool IsCloned {
		get; set;
	}
	
	private DotSpawner dotSpawner;
	private GameController gameController;
	
	public bool removeSpreadItem = false;
	public float spreadTimer = 0f;
	
	public float lastSpread = 0f;
	
	private bool startGameOnCollision = false;
	
	private InstantActiveItem instantActiveItem;
	
	private TutorialController tutorialController;

	// Use this for initialization
	void Start () {
		
		this.dotSpawner = GetComponent<DotSpawner>();
		this.gameController = GameObject.Find("GameController").GetComponent<GameController>();
		
		GameObject[] weaponObjects = GameObject.FindGameObjectsWithTag("Weapon");
		// Only a weapon that is alone at Start may start the game; clones created later see two or
		// more weapons and never do.
		if(weaponObjects.Length == 1) {
			startGameOnCollision = true;
		}
	}
	
	// Update is called once per frame
	void Update () {

		// Removal waits one frame after the instant burst, so the burst fires once and the item is
		// cleared on the following frame.
		if(this.removeSpreadItem) {
			this.gameController.Player.RemoveItem(Item.WEAPON_SPREAD_INTERVAL);
			removeSpreadItem = false;
		} else if(this.gameController.Player.IsActive(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.INSTANT)) {

			this.Spawn();
			this.removeSpreadItem = true;
		}
		
		else if(this.gameController.Player.IsActive(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.GOOD) ||
			this.gameController.Player.IsActive(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.EPIC)) {
				
			// GOOD reads row 1 and EPIC reads row 2 of the spread interval table; the interval is
			// compared in seconds against Time.time.
			int index = this.gameController.Player.IsActive(Item.WEAPON_SPREAD_INTERVAL, ItemQuality.GOOD) ? 1 : 2;
			this.spreadTimer = ItemData.ITEMS[Item.WEAPON_SPREAD_INTERVAL][index].ValueMap["interval"];
				
			if(Time.time > lastSpread + this.spreadTimer) {
				
				this.dotSpawner.Spawn(ItemData.ITEMS[Item.WEAPON_SPREAD_INTERVAL][index].ValueMap["units"], 0.1f, 1);
				this.lastSpread = Time.time;
			}
			
		}

		if(this.IsCloned) {
			
			// A clone lives only while the instant item that created it still has time left.
			if(this.instantActiveItem.TimeLeft <= 0f) {
				Destroy(this.gameObject);
			}

		} else if(!this.IsCloned) {
			// check if we have a x2 item for instant

			List<InstantActiveItem> items  = this.gameController.Player.GetUnconsumedInstantItems(Item.WEAPON_X2);
			if(items.Count > 0) {
				

				foreach(InstantActiveItem item in items) {
				
					// Marking the item consumed first stops the next frame from cloning again for
					// the same item.
					item.Consumed = true;

					Vector3 newPos =  this.transform.position;

					GameObject newObj = Instantiate(this.gameObject, newPos, Quaternion.identity);
					newObj.transform.SetParent(GameController.INSTANCE.Stage.GameObjects.transform, false);
					newObj.GetComponent<Weapon>().IsCloned = true;
					newObj.GetComponent<Weapon>().instantActiveItem = item;
				}
			}

			
		}

		
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		// Before play starts, the lone original weapon touching the player starts the game once
		// the tutorial has succeeded; otherwise it flags the tutorial instead.
		if(this.startGameOnCollision && 
			!this.gameController.IsPlaying && 
			collision.gameObject.tag.Equals("Player")){
			
			if(this.gameController.Player.TutorialSuceeded) {
				this.gameController.IsPlaying = true;
			}
			else {
				
				if(this.tutorialController == null) {
					this.tutorialController = GameObject.FindGameObjectWithTag("Tutorial").GetComponent<TutorialController>();
				}
				
				this.tutorialController.WeaponTouched = true;
			}
		}
		
		// item collision weapon spread -------------------		
		if(!collision.gameObject.tag.Equals("Weapon") && 
			!collision.gameObject.tag.Equals("Player") &&
			this.gameController.Player.IsActive(Item.WEAPON_SPREAD_COLLISION)){

			// Collision spread reads row 0 for GOOD and row 1 otherwise, and it fires only on
			// Enemy or Upgrade Red hits.
			int index = this.gameController.Player.IsActive(Item.WEAPON_SPREAD_COLLISION, ItemQuality.GOOD) ? 0 : 1;

			if(collision.gameObject.tag.Equals("Enemy") || collision.gameObject.tag.Equals("Upgrade Red")) {
				this.dotSpawner.Spawn(ItemData.ITEMS[Item.WEAPON_SPREAD_COLLISION][index].ValueMap["units"], 0.05f, 5, 1f);
			}
		}
	}

	private void Spawn() {
		this.dotSpawner.Spawn(8, 0.1f);
	}
}
