/*
 * Moves the player ball. The A and D keys, or touches on the left and right screen halves, make it
 * jump sideways and up. A touch held past a short delay steers it toward the touch point while the
 * booster item is active. Touch handling runs in OnGUI and tracks at most one finger per half by
 * id and start time. Steering ends on any collision, or once every tracked finger is lifted.
 */
using UnityEngine;

public class Circle : MonoBehaviour
{

    public float speed = 4f;
    public float impulseSpeed = 4f;
    /// <summary>
    /// Time.time when the left (1) or right (2) finger went down, 0 when unset; the later of the
    /// two decides whose position steers.
    /// </summary>
    private float touchStart1 = 0;
    private float touchStart2 = 0;
    /// <summary>
    /// Finger ids held for the left and right halves, -1 while free.
    /// </summary>
    private int finId1 = -1;
    private int finId2 = -1;
    private bool impulse = false;
    /// <summary>
    /// Seconds a finger must stay down before steering begins.
    /// </summary>
    private float impulseInitTime = 0.25f;
    private Vector3 activeTouchVector = Vector3.zero;

    public float force = 600f;
    private GameController gameController;

    // Use this for initialization
    void Start()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
        Input.multiTouchEnabled = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            JumpLeft();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            JumpRight();
        }



    }

    void OnGUI()
    {
        if (Input.touchCount > 0)
            foreach (Touch c in Input.touches)
            {

                // A new touch only claims a half whose start time and finger id are both clear, so
                // extra fingers on an occupied half are ignored.
                if (touchStart1 == 0 && c.phase == TouchPhase.Began)
                {
                    if (c.position.x <= Screen.width / 2 && this.finId1 == -1)
                    {
                        this.finId1 = c.fingerId;
                        JumpLeft();
                        touchStart1 = Time.time;


                    }
                }

                if (touchStart2 == 0 && c.phase == TouchPhase.Began)
                {

                    if (c.position.x > Screen.width / 2 && this.finId2 == -1)
                    {
                        this.finId2 = c.fingerId;
                        JumpRight();

                        touchStart2 = Time.time;


                    }
                }

                // When both halves are held, the finger pressed more recently supplies the
                // steering point.
                if (this.finId1 == c.fingerId && this.touchStart1 > this.touchStart2)
                {
                    this.activeTouchVector = c.position;
                }
                else if (this.finId2 == c.fingerId && this.touchStart2 > this.touchStart1)
                {
                    this.activeTouchVector = c.position;
                }

             

                if (c.phase == TouchPhase.Ended || c.phase == TouchPhase.Canceled)
                {
                    // Only the finger that ended or was cancelled is cleared; the boost stops only
                    // when no tracked finger is left.
                    if (c.fingerId == this.finId1)
                    {
                        this.finId1 = -1;
                        this.touchStart1 = 0;
                    }
                    else if (c.fingerId == this.finId2)
                    {
                        this.finId2 = -1;
                        this.touchStart2 = 0;
                    }

                    if (this.finId1 == -1 && this.finId2 == -1)
                    {
                        StopImpulse();
                    }
                }

            }

        if (this.finId1 > -1 || this.finId2 > -1)
        {

            // Example: a finger pressed at time 10.0 turns steering on once Time.time passes
            // 10.25.
            if ((this.touchStart1 > 0 && Time.time > this.touchStart1 + this.impulseInitTime) || (this.touchStart2 > 0 && Time.time > this.touchStart2 + this.impulseInitTime))
            {
                this.impulse = true;
            }
        }

        if (Input.GetMouseButtonDown(0))
        {
        }

        if (Input.GetMouseButtonUp(0))
        {
        }


        // Steering is applied only while the inventory has the booster active; without it the
        // impulse flag stays set but does nothing.
        if (this.impulse && gameController.Player.Inventory.IsActive(Item.BOOSTER))
        {
            Impulse(this.activeTouchVector.x, this.activeTouchVector.y);
        }


    }

    /// <summary>
    /// Setting velocity first drops earlier sideways motion, then the upward force adds the jump.
    /// </summary>
    void JumpLeft()
    {
        this.GetComponent<Rigidbody2D>().velocity = Vector2.left * speed;
        this.GetComponent<Rigidbody2D>().AddForce(Vector2.up * force);

    }
    void JumpRight()
    {
        this.GetComponent<Rigidbody2D>().velocity = Vector2.right * speed;
        this.GetComponent<Rigidbody2D>().AddForce(Vector2.up * force);

    }

    /// <summary>
    /// Works in screen pixels: the ball's position is converted to screen space, and the direction
    /// to the touch is normalized, so the speed is always impulseSpeed.
    /// </summary>
    void Impulse(float eventX, float eventY)
    {

        Camera main = Camera.main;
        Vector3 v3 = main.WorldToScreenPoint(this.gameObject.transform.position);
        float deltaX = eventX - v3.x;
        float deltaY = eventY - v3.y;

        // Within 50 pixels on both axes the ball counts as having reached the touch, so steering
        // ends instead.
        if ((Mathf.Abs(deltaX) > 50 || Mathf.Abs(deltaY) > 50))
        {


            Vector2 impulseDelta = new Vector2(deltaX, deltaY);
            impulseDelta.Normalize();
            this.GetComponent<Rigidbody2D>().velocity = impulseDelta * impulseSpeed;
        }
        else
        {
            StopImpulse();
        }
    }


    /// <summary>
    /// Start times are cleared but finger ids are not, so a finger still held cannot restart
    /// steering or claim its half until it is lifted and pressed again.
    /// </summary>
    void StopImpulse()
    {
        this.impulse = false;

        this.activeTouchVector = Vector3.zero;
        this.touchStart1 = 0;
        this.touchStart2 = 0;
    }

    /// <summary>
    /// Any collision ends steering.
    /// </summary>
    void OnCollisionEnter2D(Collision2D collision)
    {
        StopImpulse();
    }

}
