using UnityEngine;

public class XP : MonoBehaviour {
	
	/// <summary>
	/// Holds only an xp amount, 1 by default; Start and Update do nothing.
	/// </summary>
	public int xp = 1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
}
