using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelection : MonoBehaviour
{
    public List<StageSettings> stages;

    private GameObject stageRowPrefab;
    private GameObject stageColumnPrefab;
    private GameObject stageColumnSpacerPrefab;
    private GameObject stageColumnPreviewPrefab;
    private GameObject stageColumnTutorialPrefab;
    private GameObject levelTable;
    private bool initiated;

    // Use this for initialization
    void Start()
    {
        GameController.INSTANCE.CheckForRewards();
        levelTable = GameObject.Find("LevelTable");
        stageRowPrefab = GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/StageRow"];
        stageColumnPrefab = GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/StageColumn"];
        InitLevelSelection();
    }

    private void InitLevelSelection()
    {
        int divideByThreeClauseHelper = Screen.width >= 3000 ? 1 : 1;
        if (divideByThreeClauseHelper < 3) {
            RectTransform rt = levelTable.GetComponent<RectTransform>();
            rt.sizeDelta = new Vector2(rt.sizeDelta.x * 2.0f / 3.0f, rt.sizeDelta.y);
        }
        GameObject ga = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/InviteFriends"]);
        ga.transform.SetParent(levelTable.transform, false);
        ga = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/PromotionKeyActivation"]);
        ga.transform.SetParent(levelTable.transform, false);
        ga = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/Music"]);
        ga.transform.SetParent(levelTable.transform, false);
        int currentStageIndex = 1;
        foreach (StageSettings stage in stages)
        {
            ga = Instantiate(stageRowPrefab);
            ga.transform.SetParent(levelTable.transform, false);
            StageSelectionRow ssr = ga.GetComponent<StageSelectionRow>();
            ssr.Stage = stage;
            ssr.StageIndex = currentStageIndex;
            currentStageIndex++;
        }
        ga = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/Footer"]);
        ga.transform.SetParent(levelTable.transform, false);
    }

    private void AddElement(ref GameObject stageRow, GameObject prefab, int maxI, ref int i)
    {
        if (i == 0)
        {
            stageRow = Instantiate(stageRowPrefab);
            stageRow.transform.SetParent(levelTable.transform, false);
        }
        GameObject ga = Instantiate(prefab);
        ga.transform.SetParent(stageRow.transform, false);
        if (i == maxI - 1)
        {
            i = 0;
        }
        else
        {
            i++;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!initiated)
        {
            initiated = true;
            CanvasScaler scaler = GetComponent<CanvasScaler>();
            scaler.enabled = true;
        }
    }
}
