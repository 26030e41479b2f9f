/*
 * Opens the configured url through Application.OpenURL when openURL is invoked.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour {

    public string url;

	void Start () {
		
	}
	

	void Update () {
		
	}

    public void openURL()
    {
        Application.OpenURL(url);
    }
}
