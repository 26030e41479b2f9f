/*
 * Loads a fixed list of prefabs with Unity's Resources.Load when an instance is constructed, and
 * keeps them in a dictionary keyed by the same path strings. Callers get a prefab by passing the
 * exact path, as InventoryUI does with "Prefab/Inventory/InventoryUIItem".
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs that the scripts use, loaded once by their resource path.
/// </summary>
public class GameResources
{
    /// <summary>
    /// Each entry is both the path under a Resources folder and the key in PREFABS, so a prefab
    /// left out of this list cannot be looked up.
    /// </summary>
    private static string[] PREFAB_PATHS = new string[]
    {
        "Prefab/Explosion",
        "Prefab/Items/ItemDrop",
        "Prefab/HUD/HUD",
        "Prefab/HUD/ActiveItem",
        "Prefab/HUD/RateUsNow",
        "Prefab/Inventory/Inventory",
        "Prefab/Inventory/InventoryUIItem",
        "Prefab/Inventory/InventoryUIItemSlotLocked",
        "Prefab/Stages/StageSelection/StageSelection",
        "Prefab/Stages/StageSelection/Tutorial",
        "Prefab/Stages/StageSelection/StageRow",
        "Prefab/Stages/StageSelection/StageColumn",
        "Prefab/Stages/StageSelection/InviteFriends",
        "Prefab/Stages/StageSelection/PromotionKeyActivation",
        "Prefab/Stages/StageSelection/Music",
        "Prefab/Stages/StageSelection/Footer",
        "Prefab/Stages/StageSelection/UnlockedStage",
        "Prefab/Stages/StageSelection/UnlockedStageWithRecord",
        "Prefab/Stages/StageSelection/LockedStage",
        "Prefab/Stages/StageSelection/Rewards",
        "Prefab/Stages/StageSelection/CashReward",
        "Prefab/Stages/StageSelection/LevelUpReward",
        "Prefab/Stages/StageSelection/ItemReward",
        "Prefab/Stages/StageSelection/AboutCreditsOverlay"
    };

    public Dictionary<string, GameObject> PREFABS { get; private set; }

    public GameResources()
    {
        PREFABS = new Dictionary<string, GameObject>();
        foreach (string path in PREFAB_PATHS)
        {
            // The indexer overwrites a path listed twice instead of throwing, and a path with no
            // asset is stored as null, so that failure only shows when the prefab is used.
            PREFABS[path] = Resources.Load<GameObject>(path);
        }
    }
}
