/*
 * Gives its Rigidbody2D a fixed starting velocity from the integer x and y fields, once, at Start.
 */
using UnityEngine;

public class Move : MonoBehaviour {

    public int xVelocity = 5;
    public int yVelocity = 5;

    void Start()
    {
        GetComponent<Rigidbody2D>().velocity = new Vector2(xVelocity, yVelocity);
    }

    void Update()
    {

    }
}
