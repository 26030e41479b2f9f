/*
 * Serializable reward entry: a numeric value, a type string, and a display name and description.
 */
using System;

namespace JSON
{
    /// <summary>
    /// Util class.
    /// </summary>
    [Serializable]
    public class Reward
    {
        public int rewardValue;
        public string rewardType;
        public string name;
        public string description;

    }
}
