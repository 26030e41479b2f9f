/*
 * Serializable wrapper for a list of Reward entries, initialized to an empty list rather than
 * null.
 */
using System;
using System.Collections.Generic;

namespace JSON
{
    /// <summary>
    /// Util class.
    /// </summary>
    [Serializable]
    public class RewardResponse
    {
        public List<Reward> rewards = new List<Reward>();
    }
}
