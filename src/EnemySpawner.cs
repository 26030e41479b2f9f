using UnityEngine;

public class EnemySpawner : MonoBehaviour
{

    public GameObject spriteToDuplicate;

    private GameController gameController;

    // Use this for initialization
    void Start()
    {

        this.gameController = GameObject.Find("GameController").GetComponent<GameController>();

    }



    // Update is called once per frame
    void Update()
    {
        // simply rotate to be cool
        transform.Rotate(0f, 0f, -25 * Time.deltaTime);
    }

    /// <summary>
    /// Units are placed in a row one unit apart along x, starting at the spawner's position.
    /// </summary>
    public void spawn(int units)
    {
        Vector3 myPos = this.transform.position;

        for (int i = 0; i < units; i++)
        {
            // z is set to 0 so that spawned objects lie in the 2D plane whatever the spawner's
            // depth.
            Vector3 spawnPos = new Vector3(myPos.x, myPos.y, 0);
            // instanciate child at my position
            GameObject enemy = Instantiate(spriteToDuplicate, spawnPos, Quaternion.identity);
            // attach to stage playground
            enemy.transform.SetParent(this.gameController.Stage.GameObjects.transform, false);
            // next child X position will be one wider
            myPos += new Vector3(1, 0, 0);
        }
    }

    public void reset()
    {
    }
}
