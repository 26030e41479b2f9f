/*
 * Spawns batches of objects chosen by difficulty level and this object's health, pushes each unit
 * outward in a different direction, and can play a sound. Spawn() and Spawn(mapping) spawn at
 * once. Update spawns on a repeating interval, and also runs a delayed spawn that a caller
 * scheduled with a unit count and optional collision and lifetime limits, using the mapping chosen
 * that frame. Only one delayed spawn can wait at a time, and its stored values are reset after it
 * fires.
 */
using System.Collections.Generic;
using UnityEngine;

public class DotSpawner : MonoBehaviour
{
    private AudioSource audioSource;
    public float spreadForce = 300;
    public List<SpawnMapping> spawnMappings;

    [System.Serializable]
    public class SpawnMapping
    {
        public GameObject gameObjectToSpawn;
        public AudioClip audioClip;
        public float audioClipOffset = 0;
        public int minHealthPoints = 1;
        public int units = 1;
        /// <summary>
        /// A value of 0 or less turns off interval spawning for this mapping.
        /// </summary>
        public float spawnInterval = -1; // seconds
        /// <summary>
        /// The delay used when the interval in Update schedules a spawn.
        /// </summary>
        public float spawnDelay = 0.25f;
        public int minDifficultyLevel = 1;
        public float audioClipVolume = 1f;
        public float audioClipPitch = 1f;
    }

    private Rigidbody2D rigidBody2D;

    private HealthPoints healthPoints;

    /// <summary>
    /// -1 leaves spawned objects' MaxCollisions as set on their prefab.
    /// </summary>
    private int delayedMaxCollisions = -1;

    /// <summary>
    /// Time.time at which the waiting delayed spawn fires, or 0 when none waits.
    /// </summary>
    private float delayedSpawnTimer = 0;
    private Vector3 delayedSpawnVector = new Vector3();
    private int delayedSpawnUnits = 0;

    private float lastSpawnTimestamp = 0;
    /// <summary>
    /// A lifetime for spawned MaxLifeTime components; 0 leaves the prefab's value.
    /// </summary>
    private float delayedMaxLifeTime = 0;

    private GameController gameController;

    // Use this for initialization
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        this.gameController = GameObject.Find("GameController").GetComponent<GameController>();
        this.healthPoints = GetComponent<HealthPoints>();
    }

    // Update is called once per frame
    void Update()
    {
        SpawnMapping mapping = this.GetSpawnMapping();

        // Example: with an interval of 5 and the last spawn at 10, a delayed spawn is scheduled
        // once Time.time passes 15; the timestamp moves even if the schedule is ignored because
        // one is already waiting.
        if (mapping != null && mapping.spawnInterval > 0 && this.lastSpawnTimestamp + mapping.spawnInterval < Time.time)
        {
            this.lastSpawnTimestamp = Time.time;
            Spawn(mapping.units, mapping.spawnDelay);
        }

        // A delayed spawn uses the mapping chosen this frame and the caller's unit count; with no
        // mapping for this difficulty and health it is dropped.
        if (delayedSpawnTimer > 0 && Time.time > delayedSpawnTimer)
        {
            if (mapping != null)
            {
                Spawn(mapping);
            }
            delayedSpawnVector = new Vector3();
            delayedSpawnUnits = 0;
            delayedSpawnTimer = 0;
        }
    }

    /// <summary>
    /// Gives a force around a loop by the unit's share (index + 1) / units; with units 4 and force
    /// 300, the units get (0,300), (-300,0), (0,-300) and (300,0).
    /// </summary>
    private Vector2 createSpreadVector(int units, int index)
    {
        float x = 0;
        float y = 0;

        // With units 3 and force 300, the factors are 1/3, 2/3 and 1, giving (-100,200),
        // (-100,-200) and (300,0); the path runs straight between the axis points, so units
        // between them get less force.
        float unitFactor = (1f * (index + 1)) / (units);
        if (unitFactor < 0.25f)
        {
            x = this.spreadForce - (this.spreadForce * (unitFactor / 0.25f));
            y = this.spreadForce * (unitFactor / 0.25f);
        }
        else if (unitFactor < 0.5f)
        {
            x = 0 - (this.spreadForce * ((unitFactor - 0.25f) / 0.25f));
            y = this.spreadForce - (this.spreadForce * ((unitFactor - 0.25f) / 0.25f));
        }
        else if (unitFactor < 0.75f)
        {
            x = -this.spreadForce + (this.spreadForce * ((unitFactor - 0.5f) / 0.25f));
            y = 0 - (this.spreadForce * ((unitFactor - 0.5f) / 0.25f));
        }
        else
        {
            x = this.spreadForce * ((unitFactor - 0.75f) / 0.25f);
            y = -this.spreadForce + (this.spreadForce * ((unitFactor - 0.75f) / 0.25f));
        }



        return new Vector2(x, y);
    }

    public void Spawn()
    {
        SpawnMapping mapping = this.GetSpawnMapping();
        if (mapping != null)
        {
            Spawn(mapping);
        }
    }

    /// <summary>
    /// Schedules a delayed spawn of the given count at the current position and resets the
    /// collision limit; a call while another spawn is waiting is ignored.
    /// </summary>
    public void Spawn(int units, float delay)
    {
        if (this.delayedSpawnTimer == 0)
        {
            this.delayedSpawnTimer = Time.time + delay;
            this.delayedSpawnUnits = units;
            this.delayedSpawnVector = this.transform.position;
            this.delayedMaxCollisions = -1;
        }
    }

    /// <summary>
    /// Like the two-argument overload, but also sets the collision limit for the spawned units.
    /// </summary>
    public void Spawn(int units, float delay, int maxCollisions)
    {
        if (this.delayedSpawnTimer == 0)
        {
            this.delayedSpawnTimer = Time.time + delay;
            this.delayedSpawnUnits = units;
            this.delayedSpawnVector = this.transform.position;
            this.delayedMaxCollisions = maxCollisions;
        }
    }

    /// <summary>
    /// Like the overload above, but also sets a lifetime for the spawned units; only this overload
    /// touches the lifetime.
    /// </summary>
    public void Spawn(int units, float delay, int maxCollisions, float maxLifeTime)
    {
        if (this.delayedSpawnTimer == 0)
        {
            this.delayedSpawnTimer = Time.time + delay;
            this.delayedSpawnUnits = units;
            this.delayedSpawnVector = this.transform.position;
            this.delayedMaxCollisions = maxCollisions;
            this.delayedMaxLifeTime = maxLifeTime;
        }
    }

    /// <summary>
    /// Among mappings whose minimum difficulty has been reached and whose health requirement is
    /// met, picks one by replacing the choice so far when a mapping has a higher minimum difficulty
    /// or a higher minimum health. Without a HealthPoints component, health is not checked. Returns
    /// null when nothing fits.
    /// </summary>
    private SpawnMapping GetSpawnMapping()
    {
        SpawnMapping mapping = null;
        foreach (SpawnMapping m in spawnMappings)
        {
            if (m.minDifficultyLevel <= this.gameController.DifficultyLevel)
            {
                if (mapping == null || mapping.minDifficultyLevel < m.minDifficultyLevel
                    || (mapping != null && (m.minHealthPoints > mapping.minHealthPoints)))
                {
                    // A mapping with a minimum of 0 or less still fits when health has dropped
                    // below it, as long as health is 0 or under, e.g. minimum 0 with health -1.
                    if (this.healthPoints == null || m.minHealthPoints <= this.healthPoints.healthPoints
                        || (m.minHealthPoints <= 0 && this.healthPoints.healthPoints <= 0))
                    {
                        mapping = m;
                    }
                }
            }
        }

        return mapping;
    }

    public void Spawn(SpawnMapping mapping)
    {
		// A delayed spawn's count comes from its caller, an immediate one's from the mapping.
		int units = delayedSpawnUnits > 0 ? delayedSpawnUnits : mapping.units;
       
        // A delayed spawn appears where the object was when it was scheduled; otherwise the units
        // appear at the current position.
        Vector3 currentPos = delayedSpawnVector.Equals(Vector3.zero) ? this.transform.position : delayedSpawnVector;

        for (int i = 0; i < units; i++)
        {
            // instantiate new sprite relative to parent
            GameObject spawned = Instantiate(mapping.gameObjectToSpawn, currentPos, Quaternion.identity);
            spawned.transform.SetParent(this.gameController.Stage.GameObjects.transform, false);

            // set spawn in different direction for each unit
            Rigidbody2D spawnedRigidBody2D = spawned.GetComponent<Rigidbody2D>();
			// Velocity is cleared so each unit moves only by its spread force.
			spawnedRigidBody2D.velocity = Vector2.zero;
			spawnedRigidBody2D.AddForce(this.createSpreadVector(units, i));


            MaxCollisions maxCollisions = spawned.GetComponent<MaxCollisions>();
            if (delayedMaxCollisions > -1 && maxCollisions != null)
            {
                maxCollisions.maxCollisions = this.delayedMaxCollisions;
            }

            MaxLifeTime lifeTime = spawned.GetComponent<MaxLifeTime>();
            if (delayedMaxLifeTime > 0 && lifeTime != null)
            {
                lifeTime.lifeTime = delayedMaxLifeTime;
            }
        }

        // The limits apply to a single spawn, so later spawns keep the prefab values unless a new
        // schedule sets them again.
        this.delayedMaxLifeTime = 0;
        this.delayedMaxCollisions = -1;

        // The sound plays on this object's own AudioSource, if it has one, and replaces any clip
        // playing there.
        if (audioSource != null && mapping.audioClip != null)
        {
            this.audioSource.clip = mapping.audioClip;
            this.audioSource.volume = mapping.audioClipVolume;
            this.audioSource.time = mapping.audioClipOffset;
            this.audioSource.pitch = mapping.audioClipPitch;
            this.audioSource.Play();
            
        }

    }
}
