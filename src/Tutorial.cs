/*
 * Opens the tutorial from the stage selection screen by instantiating a prefab that Start loads.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Tutorial : MonoBehaviour {
    private GameObject tutorialPrefab;

	// Use this for initialization
	void Start () {
        tutorialPrefab = Resources.Load<GameObject>("Prefab/Stages/StageSelection/Tutorial");
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    public void OpenTutorial()
    {
        GameObject[] objects = GameObject.FindGameObjectsWithTag("Tutorial");
        // Acts only when no Tutorial-tagged object exists, so repeated calls do not stack copies;
        // every StageSelection-tagged object is then destroyed.
        if (objects.Length == 0)
        {
            Instantiate(tutorialPrefab);
            GameObject[] stageSelection = GameObject.FindGameObjectsWithTag("StageSelection");
            foreach (GameObject g in stageSelection) {
                Destroy(g);
            }
        }
    }
}
