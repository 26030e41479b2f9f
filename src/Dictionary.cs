/*
 * An empty class with only a parameterless constructor and no data.
 */
using System.Collections.Generic;
using UnityEngine;

public class Dictionary
{

    public Dictionary()
    {
    }

}
