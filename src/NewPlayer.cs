/*
 * Serializable record holding a player's id, name, uid and Token.
 */
using System;
using UnityEngine;

[Serializable]
public class NewPlayer
{

    public int id;
    public string name;
    public string uid;

    public Token token;

}
