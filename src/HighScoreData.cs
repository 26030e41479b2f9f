using System.Collections.Generic;

/// <summary>
/// The record of one stage: difficulty level reached and seconds survived.
/// </summary>
[System.Serializable]
public class HighScoreData
{
    public int Stage { get; set; }
    public bool IsSynced { get; set; }

    private int difficultyLevel;
    private float duration;

    public HighScoreData(int stage, int difficultyLevel, float duration)
    {
        this.Stage = stage;
        this.difficultyLevel = difficultyLevel;
        this.duration = duration;
    }

    public int GetStageRecordDifficultyLevel()
    {
        return difficultyLevel;
    }

    public float GetStageRecordDuration()
    {
        return duration;
    }

    /// <summary>
    /// A higher difficulty level beats the record; at the same level, a longer time does.
    /// </summary>
    public bool IsBeatenBy(int difficultyLevel, float duration)
    {
        return difficultyLevel > this.difficultyLevel || difficultyLevel == this.difficultyLevel && duration > this.duration;
    }
}

[System.Serializable]
public class HighScore
{
    public Dictionary<int, HighScoreData> StageHighScore { get; set; }

    public HighScore()
    {
        StageHighScore = new Dictionary<int, HighScoreData>();
    }

    /// <summary>
    /// Keeps the game as the stage's record when it beats the old one; the new record is not
    /// synced yet. Returns whether it was kept.
    /// </summary>
    public bool UpdateStageRecord(int stage, int difficultyLevel, float duration)
    {
        if (StageHighScore.ContainsKey(stage) && !StageHighScore[stage].IsBeatenBy(difficultyLevel, duration))
        {
            return false;
        }
        StageHighScore[stage] = new HighScoreData(stage, difficultyLevel, duration);
        return true;
    }
}
