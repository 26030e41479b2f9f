/*
 * Handles a rate-us prompt: each choice updates the player's rating fields and then destroys the
 * prompt object.
 */
using UnityEngine;

public class RateUsNow : MonoBehaviour {

	void Start ()
    {
		
	}
	

	void Update ()
    {
		
	}

    public void Later()
    {
        // Storing the current game counter records at which game the player was last asked.
        GameController.INSTANCE.Player.LastRateRequest = GameController.INSTANCE.Player.GameCounter;
        Destroy(gameObject);
    }

    public void Never()
    {
        GameController.INSTANCE.Player.HasRated = true;
        Destroy(gameObject);
    }

    public void Rate()
    {
        GameController.INSTANCE.Player.HasRated = true;

        // On other platforms no store page opens, but HasRated has already been set.
        if (Application.platform == RuntimePlatform.Android)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_ANDROID_PACKAGE_ID");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Application.OpenURL("itms-apps://itunes.apple.com/app/idYOUR_APP_STORE_ID");
        }

        Destroy(gameObject);
    }
}
