using UnityEngine;

public class Red_Enemy : MonoBehaviour {

	private DotSpawner dotSpawner;
	void Start ()
	{
		dotSpawner = (DotSpawner)GetComponent(typeof(DotSpawner));  
	}

	public void Spawn()
    {
		dotSpawner.Spawn();
	}

	void Update()
    {
	}
}
