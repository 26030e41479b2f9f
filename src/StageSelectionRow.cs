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
        if (Stage != null)
        {
            gameController = GameObject.Find("GameController").GetComponent<GameController>();
            Transform t1 = FindTransformByName(this.transform, "Stage");
            //Screenshot
            Transform t3 = FindTransformByName(t1, "StageInfo");
            screenshot = t3.GetComponent<Image>();
            screenshot.sprite = Stage.screenshot;
            //Text
            Transform t4 = FindTransformByName(t1.transform, "StageTextWrapper");

            bool reached = CheckRequirements();
            if (reached || gameController.UnlockAllStages)
            {
                IsUnlocked = true;
                bool hasRecord = gameController.Player.HighScore.StageHighScore.ContainsKey(StageIndex);
                GameObject tg = hasRecord ? Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/UnlockedStageWithRecord"]) :  Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/UnlockedStage"]);
                tg.transform.SetParent(t4.transform, false);
                //Stage
                Transform t5 = FindTransformByName(tg.transform, "StageNumber");
                stageNumber = t5.GetComponent<Text>();
                stageNumber.text = "Stage " + StageIndex;

                //Record
                Transform t6 = FindTransformByName(tg.transform, "StageRecord");
                Transform t7 = FindTransformByName(t6.transform, "RecordData");
                Text recordData = t7.GetComponent<Text>();
                if (hasRecord)
                {
                    int difficultyLevel = gameController.Player.HighScore.StageHighScore[StageIndex].GetStageRecordDifficultyLevel();
                    float totalSeconds = gameController.Player.HighScore.StageHighScore[StageIndex].GetStageRecordDuration();
                    int minutes = Mathf.FloorToInt(totalSeconds / 60);
                    int seconds = Mathf.FloorToInt(totalSeconds - (minutes * 60));
                    string niceTime = string.Format("{0:0}:{1:00}", minutes, seconds);
                    recordData.text = recordData.text.Replace("{difficultyLevel}", "" + difficultyLevel);
                    recordData.text = recordData.text.Replace("{duration}", "" + niceTime);
                    recordData.text = recordData.text.Replace("{difficultyLevel}", "" + difficultyLevel);
                    Transform t8 = FindTransformByName(t6.transform, "LeaderboardData");
                    leaderboardData = t8.GetComponent<Text>();
                    leaderboardData.text = "Connecting...";
                }
                else
                {
                    recordData.text = "No record yet. Play it now!";
                }
            }
            else
            {
                Transform t5 = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/LockedStage"]).transform;
                t5.SetParent(t4.transform, false);
                t5.localPosition = new Vector2(-50, -80);
                Transform t6 = FindTransformByName(t5, "StageNumber");
                stageNumber = t6.GetComponent<Text>();
                stageNumber.text = "Stage " + StageIndex;
                Transform t7 = FindTransformByName(t5, "StageRequirements");
                Transform t8 = FindTransformByName(t7, "RequiredPlayerLevel");
                requiredPlayerLevel = t8.GetComponent<Text>();
                Transform t9 = FindTransformByName(t7, "RequiredDifficultyLevel");
                requiredDifficultyLevel = t9.GetComponent<Text>();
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

    private bool CheckRequirements()
    {
        bool hasRequiredPlayerLevel = HasStagePlayerLevelRequirement();
        bool hasRequiredDifficultyLevel = HasStageDifficultyLevelRequirement();
        return hasRequiredPlayerLevel && hasRequiredDifficultyLevel;
    }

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
