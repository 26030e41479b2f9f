/*
 * Component with empty Start and Update; it adds no behavior of its own.
 */
using UnityEngine;

public class LevelTableFitter : MonoBehaviour {

	

	void Start ()
    {
    }
	


	void Update ()
    {
		
	}
}
