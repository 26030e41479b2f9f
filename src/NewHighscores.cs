/*
 * Serializable container pairing a uid string with a list of Highscore records.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class NewHighscores
{
    
    public string uid;

	public List<Highscore> newHighscoreList = new List<Highscore>();
    
}
