/*
 * Component with empty Start and Update; it adds no behavior of its own.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ScrollBlocker : MonoBehaviour {
    
    void Start () {
		
	}
	

	void Update () {
		
	}
}
