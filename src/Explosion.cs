using UnityEngine;

public class Explosion : MonoBehaviour {

    public Color color;
    public int particles = 30;

    // Use this for initialization
    void Start () {
	    
	}
	
	// Update is called once per frame
	void Update () {
	    
	}

    void OnDestroy()
    {
        GameController gameController = GameController.INSTANCE;

        // The explosion runs whenever this object is destroyed; when a scene unload or quitting has
        // already taken the game controller or its stage, there is nothing to explode into.
        if (gameController == null || gameController.Stage == null)
        {
            return;
        }

        GameObject explosion = Instantiate(gameController.GameResources.PREFABS["Prefab/Explosion"], this.transform.position, Quaternion.identity);
        ParticleSystem ps = explosion.GetComponent<ParticleSystem>();

        ParticleSystem.MainModule module = ps.main;
        module.startColor = new ParticleSystem.MinMaxGradient(this.color);
        // The particle cap limits how many particles exist at once.
        module.maxParticles = this.particles;

        // With worldPositionStays false the spawn position is read as local to the playground.
        explosion.transform.SetParent(gameController.Stage.GameObjects.transform, false);

    }
   
}
