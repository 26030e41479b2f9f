/*
 * Adds a kill to the player's count whenever this object's 2D collider is hit by an object tagged
 * Weapon.
 */
using UnityEngine;

public class Kills : MonoBehaviour {

    private GameController gameController;

    void Start ()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
    }

    void Update ()
    {
		
	}


    private void OnCollisionEnter2D(Collision2D collision)
    {
        // The tag comparison is exact and case-sensitive, so only the tag Weapon counts.
        if ("Weapon".Equals(collision.gameObject.tag))
        {
            GameController.INSTANCE.Player.AddKill();
        }
    }
}
