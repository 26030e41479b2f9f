/*
 * Serializable request carrying one player uid; the parameterless constructor leaves uid null.
 */
using System;

[Serializable]
public class PlayerValidation {
    public string uid;

    public PlayerValidation()
    {

    }

    public PlayerValidation(string uid)
    {
        this.uid = uid;
    }
}
