/*
 * Serializable per-stage publish result: the stage index and whether publishing it succeeded.
 */
using System;

[Serializable]
public class PublishStageHighscoreResponse
{
    public int stageIndex;
    public bool success;
}
