using UnityEngine;

public class Clone : MonoBehaviour {

	public GameObject spriteToDuplicate;
	public int units = 2;

	// Use this for initialization
	void Start () {

        Vector3 spawnPos = spriteToDuplicate.transform.position;

        // The copies are placed one world unit apart along x, and the first one sits on the
        // original's spot.
        for (int i = 0; i < units; i++)
        {
            Instantiate(spriteToDuplicate, spawnPos, Quaternion.identity);
            spawnPos += new Vector3(1f, 0, 0);
        }

       
	}

	// Update is called once per frame
	void Update () {
		
	}
}
