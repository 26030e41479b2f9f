/*
 * Enlarges the main camera's orthographic size once at start, in proportion to how far the
 * screen's aspect ratio is from 16:9 in either direction.
 */
using UnityEngine;

public class CameraScaler : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        float desiredX = 1920;
        float desiredY = 1080;

        float desiredRatio = desiredX / desiredY;
        float screenRatio = (float)Screen.width / Screen.height;

        // Example: a 4:3 screen has a ratio of 1.333 against 1.778, so the else branch multiplies
        // the size by about 1.33.
        if (screenRatio >= desiredRatio)
        {
            Camera.main.orthographicSize = Camera.main.orthographicSize * screenRatio / desiredRatio;
        }
        else
        {
            Camera.main.orthographicSize = Camera.main.orthographicSize * desiredRatio / screenRatio;
        }

    }

    // Update is called once per frame
    void Update()
    {

    }
}
