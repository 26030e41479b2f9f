using UnityEngine;

public class AboutCredits : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void OpenOverlay()
    {
        // Opens the credits overlay under the game controller; keeping local transform values
        // means the prefab's own layout is used.
        GameObject overlay = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/AboutCreditsOverlay"]);
        overlay.transform.SetParent(GameController.INSTANCE.gameObject.transform, false);
    }

}
