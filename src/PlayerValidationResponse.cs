/*
 * Serializable validation result: a success flag, the player's name, and whether a token exists.
 */
using System;

[Serializable]
public class PlayerValidationResponse
{
    public bool success;
    public string name;
    public bool hasToken;
}
