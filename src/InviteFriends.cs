/*
 * Shows the player's promotion key and sends an invitation through the Android share sheet. Start
 * looks up the Wrapper/Left/PromotionKey and Wrapper/Right children. It sets the right image to
 * inviteSprite, or to inviteDefaultSprite when the player owns an epic booster. Update rewrites
 * the key label every frame, showing "N/A" while no key exists. Invite builds a plain-text
 * ACTION_SEND Intent whose text ends with a link carrying the key, and starts it from Unity's
 * current activity.
 */
using UnityEngine;
using UnityEngine.UI;

public class InviteFriends : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
		Transform wrapper = Utilities.FindTransformByName(this.transform, "Wrapper");
		Transform left = Utilities.FindTransformByName(wrapper, "Left");
		Transform promotionKey = Utilities.FindTransformByName(left, "PromotionKey");
		Transform right = Utilities.FindTransformByName(wrapper, "Right");

		Image rightImage = right.GetComponent<Image>();

		rightImage.sprite = inviteSprite;
		promotionKeyText = promotionKey.GetComponent<Text>();
	
		// Owning the epic booster switches to the default artwork.
		if(GameController.INSTANCE.Player.Inventory.HasItem(Item.BOOSTER, ItemQuality.EPIC)) {
			rightImage.sprite = inviteDefaultSprite;
		}
    }

    public void Invite()
    {

        var promotionKey = GameController.INSTANCE.Player.PromotionKey;

        // The key is appended to a fixed address; a null key gives the bare address, since
        // concatenation treats null as empty.
        var bitLink = "https://apps.example/clash-of-dimensions/!" + promotionKey;
        AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

        AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
        // Intent setters return the Intent, hence Call<AndroidJavaObject>; the returned objects
        // are not used.
        intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
        intentObject.Call<AndroidJavaObject>("setType", "text/plain");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "Join the survival");
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Hey! I'm currently playing Clash of Dimensions, a really difficulty game for Android and iOS with some entirely new gameplay. I'm sending you this invitation to get special ingame boosts for both of us. Please follow this link to get more informations: " + bitLink);

        AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
        // Works only on Android, where UnityPlayer exposes currentActivity.
        currentActivity.Call("startActivity", intentObject);

    }

	public Sprite inviteSprite;
	public Sprite inviteDefaultSprite;
	public Sprite inviteSpriteIOS;
	public Sprite inviteDefaultSpriteIOS;


    private Text promotionKeyText;

    // Update is called once per frame
    void Update()
    {
        // Read every frame, so the label updates as soon as a key is assigned.
        string promotionKeyValue = GameController.INSTANCE.Player.PromotionKey;

        if (promotionKeyValue == null)
        {
			promotionKeyText.text = "N/A";
        }
        else
        {
			promotionKeyText.text = "     " + promotionKeyValue;
        }

    }
}
