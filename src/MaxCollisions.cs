/*
 * Destroys its GameObject once it has counted more than maxCollisions collisions; with the default
 * 3, the fourth counted one destroys it.
 */
using UnityEngine;

public class MaxCollisions : MonoBehaviour {

    private int collisions;
    private bool newCollision;

    public int maxCollisions = 3;

    void Start ()
    {
		
	}
	
    void Update ()
    {
        if(newCollision)
        {
            collisions++;
            if(collisions > maxCollisions)
            {
                Destroy(gameObject);
            }
            newCollision = false;
        }
	}

    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a flag is set, so several collisions within the same frame add just one to the
        // count in Update.
        newCollision = true;
    }
}
