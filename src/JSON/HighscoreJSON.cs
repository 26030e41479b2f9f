/*
 * Holds a player uid and token in public fields so JsonUtility can serialize them.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ValidationRequest
{
    public string token;
    public string uid;
    
    public ValidationRequest(string uid, string token) {
        this.token = token;
        this.uid = uid;
    }
}
