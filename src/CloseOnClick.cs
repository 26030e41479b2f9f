using UnityEngine;

public class CloseOnClick : MonoBehaviour {

    public GameObject gameObject;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Destroy()
    {
        // Removes the assigned object, or this one if none is set; the field hides the inherited
        // gameObject.
        Destroy(gameObject == null ? base.gameObject : gameObject);
    }
}
