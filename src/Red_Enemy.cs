/*
 * Forwards Spawn to the DotSpawner on the same GameObject, fetched in Start, so a call to Spawn
 * depends on Start having run.
 */
using UnityEngine;

public class Red_Enemy : MonoBehaviour {

	private DotSpawner dotSpawner;
	void Start ()
	{
		dotSpawner = GetComponent<DotSpawner>();  
	}

	public void Spawn()
    {
		dotSpawner.Spawn();
	}

	void Update()
    {
	}
}
