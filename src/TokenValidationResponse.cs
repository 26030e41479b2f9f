/*
 * Serializable token check result: a success flag and the uid the token belongs to.
 */
using System;

[Serializable]
public class TokenValidationResponse
{
    public bool success;
    public string relatedUID;
}
