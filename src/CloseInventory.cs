using UnityEngine;

public class CloseInventory : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// Removes every object tagged "InventoryUI", then lets the game run at normal speed again.
    /// </summary>
    public void Close()
    {
        GameObject[] inventoryUI = GameObject.FindGameObjectsWithTag("InventoryUI");

        foreach (GameObject o in inventoryUI)
        {
            Destroy(o);
        }

        Time.timeScale = 1f;
        GameController.INSTANCE.EnableScreen();

    }
}
