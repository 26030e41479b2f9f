using UnityEngine;

public class BackgroundFitter : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Scales up on screens narrower than 16:9; on a 4:3 screen the factor is about 1.33, and
        // on 16:9 it is 1.
        float screenFactor = 16.0f / 9.0f / (((1.0f * Screen.width) / Screen.height));
        transform.localScale = transform.localScale * screenFactor;
    }

    // Update is called once per frame
    void Update()
    {


    }
}
