/*
 * Builds the stage selection screen at startup. Start requests rewards, finds the LevelTable
 * object and loads the row prefab, then InitLevelSelection fills the table in display order:
 * invite, promotion key and music panels, one StageSelectionRow per configured stage, and a
 * footer. The CanvasScaler is switched on once, in the first Update after the table has been
 * built.
 */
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
        // Both arms of the conditional give 1, so the test below always passes and the table is
        // narrowed to two thirds of its width, for example from 900 to 600, keeping its height.
        int divideByThreeClauseHelper = Screen.width >= 3000 ? 1 : 1;
        if (divideByThreeClauseHelper < 3) {
            RectTransform rectTransform = levelTable.GetComponent<RectTransform>();
            rectTransform.sizeDelta = new Vector2(rectTransform.sizeDelta.x * 2.0f / 3.0f, rectTransform.sizeDelta.y);
        }
        GameObject element = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/InviteFriends"]);
        // Passing false to SetParent keeps the prefab's local layout instead of preserving its
        // world position.
        element.transform.SetParent(levelTable.transform, false);
        element = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/PromotionKeyActivation"]);
        element.transform.SetParent(levelTable.transform, false);
        element = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/Music"]);
        element.transform.SetParent(levelTable.transform, false);
        // Stage indexes start at 1 and follow the order of the stages list; rows use them as keys
        // into the player's StageHighScore records.
        int currentStageIndex = 1;
        foreach (StageSettings stage in stages)
        {
            element = Instantiate(stageRowPrefab);
            element.transform.SetParent(levelTable.transform, false);
            StageSelectionRow row = element.GetComponent<StageSelectionRow>();
            row.Stage = stage;
            row.StageIndex = currentStageIndex;
            currentStageIndex++;
        }
        element = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/Footer"]);
        element.transform.SetParent(levelTable.transform, false);
    }

    private void AddElement(ref GameObject stageRow, GameObject prefab, int maxI, ref int i)
    {
        if (i == 0)
        {
            stageRow = Instantiate(stageRowPrefab);
            stageRow.transform.SetParent(levelTable.transform, false);
        }
        GameObject element = Instantiate(prefab);
        element.transform.SetParent(stageRow.transform, false);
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
        // initiated limits this to the first frame; Start has already built the table by then.
        if (!initiated)
        {
            initiated = true;
            CanvasScaler scaler = GetComponent<CanvasScaler>();
            scaler.enabled = true;
        }
    }
}
