/*
 * Plays this object's audio source as music. When awakeOnStart is set, it starts at initialOffset.
 * Each frame it then follows the player's music setting and shifts the pitch with the game's
 * difficulty level.
 */
using UnityEngine;

public class AudioPlayer : MonoBehaviour
{

    public bool awakeOnStart = true;

    private GameController gameController;
   
    // Use this for initialization
    void Start()
    {

        gameController = GameController.INSTANCE;
        audioSource = GetComponent<AudioSource>();

        initialPitch = audioSource.pitch;
        if (awakeOnStart)
        {
            audioSource.time = initialOffset;
            audioSource.Play();
        }
    }


    private AudioSource audioSource;
    public float initialOffset = 0f;
    public float difficultyPitchFactor = 0f;
    private float initialPitch;

    // Update is called once per frame
    void Update()
    {
        if (gameController.Player.PlayMusic && !audioSource.isPlaying)
        {
            audioSource.Play();
        }
        else if (!gameController.Player.PlayMusic && audioSource.isPlaying)
        {
            audioSource.Stop();
        }

        // At difficulty 1 the pitch stays at its start value; with a factor of 0.05 at level 3 it
        // rises by 0.1.
        audioSource.pitch = initialPitch + difficultyPitchFactor * (gameController.DifficultyLevel - 1);


    }
}
