using UnityEngine;

/// <summary>
/// This spawner spawns the game sprite which has to be controlled by the player.
/// </summary>
public class PlayerSpawner : MonoBehaviour {

    public GameObject spriteToSpawn;

    private GameController gameController;

	void Start ()
    {
        gameController = GameObject.Find("GameController").GetComponent<GameController>();
	}

	void Update ()
    {
        //just initialize once per game
        if(!gameController.Stage.PlayerInitialized)
        {
            // Waits briefly before spawning; unscaled time is used after the tutorial because game
            // time may be frozen at zero.
            if((gameController.Player.TutorialSuceeded && Time.unscaledTime > 0.1f) || (!gameController.Player.TutorialSuceeded && Time.time > 0.1f)) //so when the traversal gets executed everything is already instanciated
            {
                spawn();
            }
        }
	}

    /// <summary>
    /// The flag is set first so Update doesn't spawn a second player on the next frame.
    /// </summary>
    public void spawn()
    {
        gameController.Stage.PlayerInitialized = true;
        Vector3 position = this.transform.position;

        //I put the player into the front, so all objects which we use are generated afterwards
        GameObject spawn = Instantiate(spriteToSpawn, position, Quaternion.identity);
        // Parenting under GameObjects with worldPositionStays false keeps the spawner position
        // relative to that parent.
        spawn.transform.SetParent(gameController.Stage.GameObjects.transform, false);
    }

    /// <summary>
    /// Removes every object tagged "Player" before spawning, so only one stays.
    /// </summary>
    public void respawn()
    {
        GameObject[] players = GameObject.FindGameObjectsWithTag("Player");
        foreach (GameObject player in players)
        {
            Destroy(player);
        }
        spawn();
    }
}
