/*
 * Pushes its Rigidbody2D in a random direction at Start; on each collision it stops the body and
 * pushes it again along the direction mirrored about the contact normal.
 */
using UnityEngine;

public class Movement : MonoBehaviour {

    public float speedforce;

    private Vector2 direction;
    private Rigidbody2D rigidBody2D;

	private System.Random r;

	void Start ()
    {
		r = new System.Random ();
		// Each component lies in [-1, 1); setDirection normalizes the vector, so its length does
		// not matter.
		direction = new Vector2((float)rnd(-1, 1) , (float)rnd(-1, 1));
        
        rigidBody2D = gameObject.GetComponent<Rigidbody2D>();
        setDirection(direction);
    }

    private void setDirection(Vector2 inDirection)
    {
        if (!rigidBody2D)
        {
            return;
        }
		
        direction = inDirection;
        direction.Normalize();

        if(speedforce >= 0)
        {
            speedforce = 100;
        }

        rigidBody2D.AddForce(direction * speedforce);
    }


    /// <summary>
    /// Maps NextDouble's [0, 1) onto [a, b); for example, a = -1, b = 1 and a draw of 0.25 give -1
    /// + 0.25 * 2 = -0.5.
    /// </summary>
    private double rnd(double a, double b)
	{
		return a + (r.NextDouble () * (b - a));
	}

	void Update ()
    {
		
	}
    
    void OnCollisionEnter2D(Collision2D collision)
    {
        // Zeroing the velocity first means only the new force sets the motion after the bounce.
        rigidBody2D.velocity = Vector2.zero;

        // Only the first contact point's normal is used.
        Vector2 normal = collision.contacts[0].normal;
        direction = Vector2.Reflect(direction, normal);

        setDirection(direction);
    }
}
