using UnityEngine;
using UnityEngine.UI;

public class Turn : MonoBehaviour
{
    public int rotationFactor = 25;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (GameController.INSTANCE.IsPlaying)
        {
            // Rotates rotationFactor degrees per second around Z. It stops whenever the game is
            // not playing.
            transform.Rotate(0f, 0f, rotationFactor * Time.deltaTime);
        }
    }
}
