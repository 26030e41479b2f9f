/*
 * Colors a music on/off button by whether the player's PlayMusic setting matches the state this
 * button stands for, and flips that setting when Switch is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicButton : MonoBehaviour {

    public bool enableButton;

    public Color enabledColor;
    public Color disabledColor;

    public Color enabledTextColor;
    public Color disabledTextColor;

    public Image image;
    public Text text;

    public GameController gameController;

    void Start ()
    {
        // Start overwrites any image, gameController and text values assigned in the inspector.
        image = GetComponent<Image>();
        gameController = GameController.INSTANCE;
        text = Utilities.FindTransformByName(transform, "Text").GetComponent<Text>();
    }

    void Update ()
    {
        // Highlighted when enableButton equals PlayMusic: for example, the button with
        // enableButton false uses enabledColor while music is off.
        image.color = (enableButton && gameController.Player.PlayMusic || !enableButton && !gameController.Player.PlayMusic) ? enabledColor : disabledColor;
        text.color = (enableButton && gameController.Player.PlayMusic || !enableButton && !gameController.Player.PlayMusic) ? enabledTextColor : disabledTextColor;
    }

    public void Switch()
    {
        gameController.Player.PlayMusic = !gameController.Player.PlayMusic;
    }
}
