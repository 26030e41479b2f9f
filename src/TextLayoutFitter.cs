using UnityEngine;
using UnityEngine.UI;

public class TextLayoutFitter : MonoBehaviour
{
    private RectTransform rt;
    private Text txt;

    // Use this for initialization
    void Start()
    {
        rt = this.gameObject.GetComponent<RectTransform>();
        txt = this.gameObject.GetComponent<Text>();
    }

    // Update is called once per frame
    void Update()
    {
        // Keeps the width and sets the height to what the text needs. This runs every frame so it
        // follows text changes.
        rt.sizeDelta = new Vector2(rt.rect.width, txt.preferredHeight);
    }
}
