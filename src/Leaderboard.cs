/*
 * Caches the player's world rank per stage index from a WorldRanksResponse, and carries a flag for
 * whether the leaderboard service is online.
 */
using System.Collections.Generic;

public class Leaderboard
{
    public bool IsOnline { get; set; }

    private Dictionary<int, Rank> worldRanks;

    public Leaderboard()
    {
        IsOnline = false;
        worldRanks = new Dictionary<int, Rank>();
    }

    public void Initialize(WorldRanksResponse response)
    {
        foreach (Rank rank in response.ranks)
        {
            // Indexer assignment lets a later rank for the same stage overwrite an earlier one;
            // entries from earlier calls are kept, not cleared.
            worldRanks[rank.stageIndex] = rank;
        }
    }

    public int GetWorldRank(int stageIndex)
    {
        if(worldRanks.ContainsKey(stageIndex))
        {
            return worldRanks[stageIndex].rank;
        }

        // -1 marks a stage with no known rank.
        return -1;
    }
}
