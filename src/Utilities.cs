/*
 * Static helpers for finding a direct child by name and for formatting seconds as minutes:seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class Utilities  {
    /// <summary>
    /// Only direct children are searched; returns null when no name matches.
    /// </summary>
    public static Transform FindTransformByName(Transform parentTransform, string name)
    {
        foreach (Transform t in parentTransform)
        {
            if (t.name.Equals(name))
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Drops fractions: 125.7 becomes 2:05 and 59.9 becomes 0:59.
    /// </summary>
    public static string NiceTime(float secondsToFormat)
    {
        int minutes = Mathf.FloorToInt(secondsToFormat / 60);
        int seconds = Mathf.FloorToInt(secondsToFormat - (minutes * 60));
        string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
        return niceTime;
    }
}
