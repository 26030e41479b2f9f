/*
 * Destroys its GameObject on Start once the player's GameCounter is above zero, so it only
 * survives before any counted game.
 */
using UnityEngine;

public class JustFirstTime : MonoBehaviour {

    void Start()
    {
        if(GameController.INSTANCE.Player.GameCounter > 0 )
        {
            Destroy(gameObject);
        }
	}
	
    void Update()
    {
		
	}
}
