/*
 * A pickup that adds its value to the game controller's cash and destroys itself when it collides
 * with an object tagged obj_tag.
 */
using UnityEngine;

public class Cash : MonoBehaviour
{
    private GameController gameController;

    public int value = 1;
    public string obj_tag = "Player";

    // Use this for initialization
    void Start()
    {

        // Looks the controller up by object name, so the scene needs an object named
        // GameController.
        this.gameController = GameObject.Find("GameController").GetComponent<GameController>();

    }

    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (obj_tag.Equals(collision.gameObject.tag))
        {
            this.gameController.AddCash(value);
            Destroy(this.gameObject);
        }
    }
}
