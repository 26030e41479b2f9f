/*
 * Scrolls its ScrollRect to the top-left once, on the first Update rather than in Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelTableScroll : MonoBehaviour {

    private bool initialized = false;

	void Start ()
    {
	}
	

	void Update ()
    {
	    if(!initialized)
        {
            initialized = true;
            // In normalized scroll coordinates, (0, 1) is the left edge horizontally and the top
            // vertically.
            GetComponent<ScrollRect>().normalizedPosition = new Vector2(0, 1);
        }
	}
}
