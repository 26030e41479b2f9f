using UnityEngine;

public class CloseGame : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Quits the application; this does nothing in the editor.
    /// </summary>
    public void Close()
    {
        Application.Quit();
    }
}
