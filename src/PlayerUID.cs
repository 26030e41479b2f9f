/*
 * Serializable holder for a single uid, with an empty constructor and one that sets the uid.
 */
using System;

[Serializable]
public class PlayerUID
{
    public string uid;

    public PlayerUID()
    {
		
	}

    public PlayerUID(string uid)
    {
        this.uid = uid;
    }
}
