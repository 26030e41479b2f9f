/*
 * Shows one stage entry on the selection screen and lets the player start it. StageSelection sets
 * Stage and StageIndex right after instantiation, and Start, which runs later, uses them. Start
 * decides whether the stage is unlocked and then builds an unlocked panel, with or without the
 * player's record, or a locked panel listing the requirements. Update keeps the world rank text
 * current once the Server has tried to connect, and LoadStage creates the level only for unlocked
 * rows.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelectionRow : MonoBehaviour
{

    Image border;
    Image screenshot;
    Text stageNumber;
    Text requiredPlayerLevel;
    Text requiredDifficultyLevel;
    Text leaderboardData;
    private GameController gameController;

    // Use this for initialization
    void Start()
    {
        // Without a Stage nothing is built and IsUnlocked stays false, so LoadStage does nothing.
        if (Stage != null)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
            Transform stageTransform = FindTransformByName(this.transform, "Stage");
            //Screenshot
            screenshot = FindTransformByName(stageTransform, "StageInfo").GetComponent<Image>();
            screenshot.sprite = Stage.screenshot;
            //Text
            Transform textWrapper = FindTransformByName(stageTransform, "StageTextWrapper");

            bool reached = CheckRequirements();
            // UnlockAllStages overrides the requirement checks.
            if (reached || gameController.UnlockAllStages)
            {
                IsUnlocked = true;
                // StageIndex is the key into the player's records, so the record prefab is chosen
                // only when this stage has one.
                bool hasRecord = gameController.Player.HighScore.StageHighScore.ContainsKey(StageIndex);
                GameObject unlockedStage = hasRecord ? Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/UnlockedStageWithRecord"]) :  Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/UnlockedStage"]);
                unlockedStage.transform.SetParent(textWrapper, false);
                //Stage
                stageNumber = FindTransformByName(unlockedStage.transform, "StageNumber").GetComponent<Text>();
                stageNumber.text = "Stage " + StageIndex;

                //Record
                Transform stageRecord = FindTransformByName(unlockedStage.transform, "StageRecord");
                Text recordData = FindTransformByName(stageRecord, "RecordData").GetComponent<Text>();
                if (hasRecord)
                {
                    int difficultyLevel = gameController.Player.HighScore.StageHighScore[StageIndex].GetStageRecordDifficultyLevel();
                    float totalSeconds = gameController.Player.HighScore.StageHighScore[StageIndex].GetStageRecordDuration();
                    // Splits the record time; for example, 125.7 seconds gives 2 minutes and 5
                    // seconds, shown as 2:05.
                    int minutes = Mathf.FloorToInt(totalSeconds / 60);
                    int seconds = Mathf.FloorToInt(totalSeconds - (minutes * 60));
                    string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
                    // The prefab's text holds {difficultyLevel} and {duration} slots that are
                    // replaced with the record values.
                    recordData.text = recordData.text.Replace("{difficultyLevel}", "" + difficultyLevel);
                    recordData.text = recordData.text.Replace("{duration}", niceTime);
                    recordData.text = recordData.text.Replace("{difficultyLevel}", "" + difficultyLevel);
                    leaderboardData = FindTransformByName(stageRecord, "LeaderboardData").GetComponent<Text>();
                    // Only rows with a record get leaderboardData, so only they show a rank;
                    // Update replaces this text after the first request finishes.
                    leaderboardData.text = "Connecting...";
                }
                else
                {
                    recordData.text = "No record yet. Play it now!";
                }
            }
            else
            {
                Transform lockedStage = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/LockedStage"]).transform;
                lockedStage.SetParent(textWrapper, false);
                lockedStage.localPosition = new Vector2(-50, -80);
                stageNumber = FindTransformByName(lockedStage, "StageNumber").GetComponent<Text>();
                stageNumber.text = "Stage " + StageIndex;
                Transform requirements = FindTransformByName(lockedStage, "StageRequirements");
                requiredPlayerLevel = FindTransformByName(requirements, "RequiredPlayerLevel").GetComponent<Text>();
                requiredDifficultyLevel = FindTransformByName(requirements, "RequiredDifficultyLevel").GetComponent<Text>();
                // Fills the {playerLevel} and {difficultyLevel} slots of the locked panel with
                // this stage's requirements.
                requiredPlayerLevel.text = requiredPlayerLevel.text.Replace("{playerLevel}", Stage.requiredPlayerLevel.ToString());
                requiredDifficultyLevel.text = requiredDifficultyLevel.text.Replace("{difficultyLevel}", Stage.requiredDifficultyLevel.ToString());
            }
        }
    }

    public StageSettings Stage { get; set; }

    public int StageIndex { get; set; }

    private bool IsUnlocked { get; set; }

    private void Update()
    {
        //Rank
        if (leaderboardData != null && gameController.Server.TriedToConnect)
        {
            if (gameController.Server.Leaderboard.IsOnline)
            {
                int rank = gameController.Server.Leaderboard.GetWorldRank(StageIndex);
                if (rank > 0)
                {
                    leaderboardData.text = "World Rank #" + rank;
                }
                else
                {
                    leaderboardData.text = "No rank yet";
                }
            } else
            {
                leaderboardData.text = "Offline";
            }
        }
    }

    /// <summary>
    /// The stage is unlocked only when both the player level check and the earlier stages'
    /// difficulty check pass.
    /// </summary>
    private bool CheckRequirements()
    {
        bool hasRequiredPlayerLevel = HasStagePlayerLevelRequirement();
        bool hasRequiredDifficultyLevel = HasStageDifficultyLevelRequirement();
        return hasRequiredPlayerLevel && hasRequiredDifficultyLevel;
    }

    /// <summary>
    /// Every earlier stage, from 1 to StageIndex-1, needs a record at or above this stage's
    /// requiredDifficultyLevel; stage 1 has none to check, so it passes. Example: StageIndex 3
    /// requiring 2, with stage 1 at 3 and stage 2 at 1, fails on stage 2.
    /// </summary>
    private bool HasStageDifficultyLevelRequirement()
    {
        bool hasRequirement = true;
        for (int i = 1; i < StageIndex; i++)
        {
            hasRequirement = gameController.Player.HighScore.StageHighScore.ContainsKey(i) && gameController.Player.HighScore.StageHighScore[i].GetStageRecordDifficultyLevel() >= Stage.requiredDifficultyLevel;
            if (!hasRequirement)
            {
                break;
            }
        }
        return hasRequirement;
    }

    private bool HasStagePlayerLevelRequirement()
    {
        return gameController.Player.Level >= Stage.requiredPlayerLevel;
    }

    /// <summary>
    /// Searches direct children only and returns the first name match, or null when none matches.
    /// </summary>
    private Transform FindTransformByName(Transform parentTransform, string name)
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
    /// Loads the level prefab from Resources by the configured path and tells its Level component
    /// which stage it is.
    /// </summary>
    public void LoadStage()
    {
        if (IsUnlocked)
        {
            gameController.StageGameObject = Instantiate(Resources.Load<GameObject>(Stage.levelPrefabPath));
            gameController.StageGameObject.GetComponent<Level>().StageIndex = StageIndex;
        }
    }
}

[System.Serializable]
public class StageSettings
{
    public Sprite screenshot;
    public string levelPrefabPath;
    public int requiredPlayerLevel;
    public int requiredDifficultyLevel;
}
