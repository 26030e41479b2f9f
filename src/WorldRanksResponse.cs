/*
 * Serializable list of per-stage world ranks, which Leaderboard.Initialize reads.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class WorldRanksResponse
{
    public List<Rank> ranks;
}
