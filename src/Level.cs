/*
 * Per-stage component on a Canvas that holds wave and spawn tuning values, HUD colors and one-time
 * init flags for other scripts. On Start it points the canvas at the main camera, picks the child
 * named GameObjects as the parent for spawned objects, and can freeze time. Update then unfreezes
 * on the first touch or key press while the game is not playing, and only once per stage.
 */
using UnityEngine;

public class Level : MonoBehaviour {

    public int StageIndex { get; set; }

    public int Waves { get {  return _waves; } }
    public float MinSpawnTimer { get { return _minSpawnTimer; } }
    public float SpawnTimerDecrease { get { return _spawnTimerDecrease; } }
    public float SpawnTimer { get { return _spawnTimer; } }
    public float TimeBetweenDifficultyLevels { get { return _timeBetweenDifficultyLevels; } }
    public float TimeBetweenWavesNoEnemies { get { return _timeBetweenWavesNoEnemies; } }

    public int EnemiesPerWave { get { return _enemiesPerWave; } }
    public int EnemiesPerWaveIncreaseIfMinSpawnTimer { get { return _enemiesPerWaveIncreaseIfMinSpawnTimer; } }
    public int WavesIncrease { get { return _wavesIncrease; } }

    /// <summary>
    /// Set in Start to the first direct child named GameObjects; it stays null if there is no such
    /// child.
    /// </summary>
    public GameObject GameObjects { get; set; }

    /// <summary>
    /// These flags have no logic here; PlayerSpawner sets PlayerInitialized and checks it so the
    /// player is spawned only once per stage.
    /// </summary>
    public bool PlayerInitialized { get; set; }
    public bool WeaponInitialized { get; set; }

    public Color xpBarColor;
    public Color xpBarBackgroundColor;
    public Color xpTextColor;
    public Color hudBackgroundColor;
    public Color difficultyLevelTextColor;
    public Color waveTextColor;
    public Color inventoryButtonBackgroundColor;
    public Color inventoryButtonTextColor;
    public Color recordBackgroundColor;
    public Color recordTextColor;
    public Color timeBackgroundColor;
    public Color timeTextColor;
    
    /// <summary>
    /// Fixed defaults with no setters; the read-only properties above are their only access.
    /// </summary>
    private int _waves = 2;
    private float _minSpawnTimer = 5f;
    private float _spawnTimerDecrease = 5f;
    private float _spawnTimer = 25f;
    private float _timeBetweenDifficultyLevels = 10f;
    private float _timeBetweenWavesNoEnemies = 3f;
    private int _enemiesPerWave = 1;
    private int _enemiesPerWaveIncreaseIfMinSpawnTimer;
    private int _wavesIncrease = 1;

    private bool freezeUntilPlayerActionDone;
    public bool freezeUntilPlayerAction;
    public bool ingameTutorial;

    private void Start()
    {
        GetComponent<Canvas>().worldCamera = Camera.main;


        foreach (Transform child in this.transform)
        {
            if (child.name.Equals("GameObjects"))
            {
                GameObjects = child.gameObject;
                break;
            }
        }

        if(freezeUntilPlayerAction)
        {
            // timeScale 0 stops scaled time and physics until Update sees player input.
            Time.timeScale = 0f;
        }
    }

    private void Update()
    {
        // All three conditions must hold, so input during play or after the first unfreeze leaves
        // timeScale alone.
        if(freezeUntilPlayerAction && !GameController.INSTANCE.IsPlaying && !freezeUntilPlayerActionDone)
        {
            if (Input.touchCount > 0 || Input.anyKey)
            {
                freezeUntilPlayerActionDone = true; //else it could happen that the stage gets paused when the tutorial is opened
                Time.timeScale = 1f;
            }
        }
    }
}
