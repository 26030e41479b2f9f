using UnityEngine;

public class CloseRewards : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void Close()
    {
        GameController.INSTANCE.EnableScreen();
        // The object two levels up is removed, so this button has to sit exactly two levels below
        // the rewards root.
        Destroy(this.transform.parent.parent.gameObject);
    }
}
