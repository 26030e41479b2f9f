using UnityEngine;

/// <summary>
/// Gives the body one random push at start; the push only has strength when speedforce or move is
/// set.
/// </summary>
public class Bounce : MonoBehaviour
{

    private Vector2 direction;
    private Rigidbody2D rigidBody2D;
    public float initialSpeed = 1f;
    public float speedforce;
    private System.Random r;

    public bool move = false;

    // Use this for initialization
    void Start()
    {
        r = new System.Random();
        // Each axis is drawn between -initialSpeed and initialSpeed, and only the direction
        // survives the normalizing.
        direction = new Vector2((float)rnd(-initialSpeed, initialSpeed), (float)rnd(-initialSpeed, initialSpeed));
        rigidBody2D = this.gameObject.GetComponent<Rigidbody2D>();
        setDirection(direction);

    }
    void setDirection(Vector2 inDirection)
    {

        // because bounce may be attached to a mine that is not moving yet (mine springs to life when player is near)

        if (!rigidBody2D)
            return;
        

        direction = inDirection;
        direction.Normalize();
        if (speedforce >= 0 && move == true)
        {

            // Once moving, any non-negative force is replaced by a fixed 300.
            speedforce = 300;
        }
        rigidBody2D.AddForce(direction * speedforce);

    }

    double rnd(double a, double b)
    {
        return a + (r.NextDouble() * (b - a));
    }


    // Update is called once per frame
    void Update()
    {
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // A collision arms move, but the push is only applied again if setDirection runs once
        // more.
        move = true;
        if (collision.gameObject.tag.StartsWith("Border"))
        {
        }
    }
}
