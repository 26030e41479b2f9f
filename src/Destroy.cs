/*
 * Destroys any colliding object whose tag is listed.
 */
using System.Collections.Generic;
using UnityEngine;

public class Destroy : MonoBehaviour {

    public List<string> gameObjectTags;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}


    void OnCollisionEnter2D(Collision2D collision)
    {

        if (gameObjectTags.Contains(collision.gameObject.tag))
        {
            // Objects carrying a Red_Enemy component get to spawn before they are removed.
            Red_Enemy red = collision.gameObject.GetComponent<Red_Enemy>();
            if (red != null)
            {
                red.Spawn();
            }
            Destroy(collision.gameObject);
        }
    }
}
