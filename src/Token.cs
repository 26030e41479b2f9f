/*
 * Serializable wrapper holding one token string.
 */
using System;

[Serializable]
public class Token
{
    public string token;
}
