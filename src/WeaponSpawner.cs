/*
 * Places the first weapon once per stage after a short delay, and can also replace every weapon.
 * Setting Stage.WeaponInitialized in spawn keeps Update from spawning again.
 */
using UnityEngine;

public class WeaponSpawner : MonoBehaviour {

	public GameObject spriteToSpawn;
	
	private GameController gameController;
	
	// Use this for initialization
	void Start () {
		this.gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}
	
	// Update is called once per frame
	void Update () {
		if(!this.gameController.Stage.WeaponInitialized) {
			
			// After the tutorial the delay uses unscaled time, so it elapses even at a time scale
			// of zero; during the tutorial it uses scaled time.
			if(this.gameController.Player.TutorialSuceeded && Time.unscaledTime > 0.1f 
				|| 
				!this.gameController.Player.TutorialSuceeded && Time.time > 0.1f) {
			
				this.spawn();
			}
		}
	}
	
	public void spawn() {
		this.gameController.Stage.WeaponInitialized = true;
		Vector3 position = transform.position;
		GameObject newSprite = Instantiate(spriteToSpawn, position, Quaternion.identity);
		newSprite.transform.SetParent(this.gameController.Stage.GameObjects.transform, false);
	}
	
	public void respawn() {
		GameObject[] weapons = GameObject.FindGameObjectsWithTag("Weapon");
		
		foreach(GameObject weapon in weapons) {
			Destroy(weapon);
		}

		spawn();
	}
}
