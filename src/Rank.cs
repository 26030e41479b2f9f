/*
 * Serializable world rank for one stage; Leaderboard stores it by stageIndex.
 */
using System;

[Serializable]
public class Rank
{
    public int rank;
    public int stageIndex;
}
