using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays named event sounds and collision sounds from one AudioSource, either its own or the game
/// controller's.
/// </summary>
public class AudioEvent : MonoBehaviour
{
    private AudioSource audioSource;

    public List<AudioMapping> events;
    public List<AudioMapping> collisions;

    private float end;

    private AudioMapping activeMapping;

    // Use this for initialization
    void Start()
    {
        this.audioSource = GetComponent<AudioSource>();
        if (audioSource == null) // audiosource missing in stage events, so reference audiosource in gameController.
        {
            this.audioSource = GameController.INSTANCE.GetComponent<AudioSource>();
        }

    }

    public void PlayEvent(string name)
    {
       
        // The first mapping with a matching name wins, so duplicate names after it are ignored.
        foreach (AudioMapping entry in this.events)
        {
            if (entry.nameOrTag.Equals(name))
            {
                playMapping(entry);
                break;
            }
        }

    }

    void OnCollisionEnter2D(Collision2D collision)
    {
           // Instant-quality item drops make no collision sound.
           if(collision.gameObject.tag.Equals("ItemDrop")){
            ItemDrop item = collision.gameObject.GetComponent<ItemDrop>();
                if (item.ItemData.ItemQuality == ItemQuality.INSTANT) {
                    return;
                }
            }


        AudioMapping other = null;

        bool found = false;
        // lookout for specific tag sound first
        foreach (AudioMapping entry in this.collisions)
        {
          
            // The "AnyOther" entry is only remembered while the loop still runs, so it must come
            // before any exact tag match to be seen as the fallback.
            if (entry.nameOrTag.Equals("AnyOther"))
            {
                other = entry;
            }
            
            if (entry.nameOrTag.Equals(collision.gameObject.tag))
            {
                playMapping(entry);
                found = true;
                break;
            }          
        }
        
        // ok play other sound if no other exactly matching tag was found
        if (!found && (other != null))
        {
            // Enemies and "Upgrade Red" never get the fallback sound, only an exact mapping.
            if(!(collision.gameObject.tag.Equals("Enemy") || collision.gameObject.tag.Equals("Upgrade Red"))) {
                playMapping(other);
            }
        }
    }

 
    private void playMapping(AudioMapping mapping)
    {
        // A new sound only replaces a playing one when the current one is this script's fallback,
        // so specific sounds, and sounds that others play on the same source, are not cut off.
        if (!audioSource.isPlaying || activeMapping != null && activeMapping.nameOrTag.Equals("AnyOther"))
        {
            this.audioSource.clip = mapping.audio;
            this.audioSource.time = mapping.offset;
            this.audioSource.volume = mapping.volume;
            this.audioSource.pitch = mapping.pitch;
            this.activeMapping = mapping;
            this.end = mapping.end;
            audioSource.Play();
        }
    }
    // Update is called once per frame
    void Update()
    {
        // An end of zero or less plays the clip to its natural finish; otherwise playback stops
        // once the clip time reaches end.
        if (audioSource.isPlaying && (this.end > 0) && audioSource.time >= end)
        {
            this.end = 0;
            audioSource.Stop();
        }
    }

    [System.Serializable]
    public class AudioMapping 
    {
        public string nameOrTag;
        public AudioClip audio;
        public float end;
        /// <summary>
        /// Playback starts one second into the clip unless the offset is changed.
        /// </summary>
        public float offset = 1f;
        public float volume = 1f;
        public float pitch = 1f;
    }
}
