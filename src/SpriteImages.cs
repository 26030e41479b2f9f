/*
 * Looks up sprites assigned in the inspector by the name of the sprite asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpriteImages : MonoBehaviour {
    public List<SpriteImage> sprites;
    
    [System.Serializable]
    public class SpriteImage
    {
        public Sprite value;
    }

    /// <summary>
    /// A linear search that returns the first sprite whose name equals key, or null when none does.
    /// </summary>
    public Sprite GetSprite(string key) {
        foreach (SpriteImage spriteImage in sprites) {
            if (spriteImage.value.name.Equals(key)) {
                return spriteImage.value;
            }
        }
        return null;
    }

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
