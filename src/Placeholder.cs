using System;

/// <summary>
/// Serializable body for requests that need no real payload.
/// </summary>
[Serializable]
public class Placeholder
{
    //We put something because unity json is complaining if the serialized class is empty
    public string place = "holder";

}
