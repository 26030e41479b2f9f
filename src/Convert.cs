/*
 * Replaces this object with an instance of targetGameObect when it collides with an object tagged
 * like collisionGameObject, but only if its own tag equals fromTag. The new object appears at the
 * same position, is parented under the stage's object container and takes over this object's
 * velocity.
 */
using UnityEngine;

public class Convert : MonoBehaviour {

   private GameController gameController;
   private SpriteRenderer spriteRenderer;
   public string excludeNameBeginning = string.Empty;

    public string fromTag;
    public GameObject targetGameObect;

    public GameObject collisionGameObject;

    // Use this for initialization
    void Start() {

        this.gameController = GameObject.Find("GameController").GetComponent<GameController>();

    }

    // Update is called once per frame
    void Update() {



    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (this.tag.Equals(fromTag) && collision.gameObject.tag.Equals(collisionGameObject.tag))
        {
            // An empty excludeNameBeginning lets every colliding object trigger the conversion;
            // otherwise objects whose names start with it are skipped.
            if (excludeNameBeginning.Length == 0 || !collision.gameObject.name.StartsWith(excludeNameBeginning))
            {
                // get current position
                Vector3 spawnPos = this.transform.position;

                // instatiate new sprite
                GameObject newItem = Instantiate(targetGameObect, spawnPos, Quaternion.identity);

                // put it in game playground
                newItem.transform.SetParent(this.gameController.Stage.GameObjects.transform, false);

                // transfer speed
                newItem.GetComponent<Rigidbody2D>().velocity = this.GetComponent<Rigidbody2D>().velocity;

                // destroy old
                Destroy(this.gameObject);
            }
        }
    }
}
