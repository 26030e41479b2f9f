/*
 * Drives a promotion key panel. When the key has exactly seven characters, EnterPromotionKey hides
 * the InputField and shows a status text; if the leaderboard is online, it also sends the key
 * through GameController and shows the result. Three seconds of unscaled time after a result or an
 * offline attempt, Update restores the empty input, and while offline it keeps showing an
 * unavailable message. The InputField and the status Text are siblings found under the parent in
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class PromotionKey : MonoBehaviour {

    private GameController gameController;

    /// <summary>
    /// Static, so every PromotionKey instance shares this reset timer; 0 means no reset is pending.
    /// </summary>
    private static float timer = 0;
    private Text text;
    private InputField promotionKey;

    void Start ()
    {
        promotionKey = Utilities.FindTransformByName(transform.parent, "InputField").GetComponent<InputField>();

        // If no sibling is named Validating, text stays null; if several are, the last one found
        // is used.
        foreach (Transform child in transform.parent)
        {
            if (child.name.Equals("Validating"))
            {
                text = child.GetComponent<Text>();
            }
        }
    }

    void Update ()
    {
        if (gameController == null)
        {
            gameController = GameController.INSTANCE;
        }

        // Unscaled time keeps the countdown running while Time.timeScale is 0; for example, a
        // timer of 10.0 resets on the first frame after 13.0.
        if(timer > 0 && Time.unscaledTime - timer > 3)
        {
            timer = 0;
            promotionKey.gameObject.SetActive(true);
            text.gameObject.SetActive(false);
            promotionKey.text = string.Empty;
        }

        // Checked every frame, so while offline this message replaces the status text; the offline
        // branch of EnterPromotionKey sets no text and relies on it.
        if (!gameController.Server.Leaderboard.IsOnline)
        {
            text.text = "Service not available";
        }
	}

    public void EnterPromotionKey()
    {
        if (gameController == null)
        {
            gameController = GameController.INSTANCE;
        }

        // Any length other than seven leaves the panel unchanged.
        if (promotionKey.text.Length == 7)
        {
            promotionKey.gameObject.SetActive(false);
            text.gameObject.SetActive(true);

            if (gameController.Server.Leaderboard.IsOnline)
            {
                text.text = "Validating...";

                gameController.ActivatePromotionKey(promotionKey.text, delegate (JSON.PromotionKeyActivationResponse response)
                {
                    // The countdown starts when the server answers, not when the key is sent.
                    timer = Time.unscaledTime;

                    if (response.GetResponse() == PromotionKeyActivationState.SUCCESS)
                    {
                        text.text = "Success!";
                    }
                    else if (response.GetResponse() == PromotionKeyActivationState.NOT_FOUND)
                    {
                        text.text = "Wrong key!";
                    }
                    else if (response.GetResponse() == PromotionKeyActivationState.ALREADY_ACTIVATED)
                    {
                        text.text = "You can't reactivate this key!";
                    }
                });
            }
            else
            {
                // Offline, the status text shows for three seconds too, and then the key can be
                // entered again.
                timer = Time.unscaledTime;
            }
        }
    }    
}
