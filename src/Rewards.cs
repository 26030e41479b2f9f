/*
 * Builds a reward list inside the UI child named Rewards. AddItem adds one item entry at once,
 * while AddCash and LevelUp only raise counters that Update turns into entries. Cash gets a single
 * entry whose text is refreshed every frame with the running total. The level-up entry is created
 * once, and its text is not updated afterwards.
 */
using UnityEngine;
using UnityEngine.UI;

public class Rewards : MonoBehaviour {

    private int cash;
    private int levelUps;

    private GameObject rewards;
    private Text cashText;
    private Text levelUpText;
    
    void Start ()
    {
        // AddItem can run before Start and does the lookup itself, so this only looks up rewards
        // if that has not happened yet.
        if (rewards == null)
        {
            initRewardsGameObject();
        }
    }
	
	void Update ()
    {
        if(cash > 0)
        {
            if(cashText == null)
            { 
                GameObject newCashReward = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/CashReward"]);
                newCashReward.transform.SetParent(rewards.transform, false);
                cashText = Utilities.FindTransformByName(newCashReward.transform, "Value").GetComponent<Text>();
            }
            // For example, AddCash(50) followed by AddCash(25) shows " x 75".
            cashText.text = " x " + cash;
        }

        // The level-up text is written only when the entry is created, so LevelUp calls after that
        // frame do not change the shown count.
        if(levelUps > 0 && levelUpText == null)
        {
            GameObject newLevelUpReward = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/LevelUpReward"]);
            newLevelUpReward.transform.SetParent(rewards.transform, false);
            levelUpText = Utilities.FindTransformByName(newLevelUpReward.transform, "Value").GetComponent<Text>();
            levelUpText.text = levelUps + "x Level Up";
        }   
	}

    public void LevelUp()
    {
        levelUps++;
    }

    private void initRewardsGameObject()
    {
        rewards = Utilities.FindTransformByName(transform, "Rewards").gameObject;
    }

    public void AddItem(ItemData item)
    {
        if (rewards == null)
        {
            initRewardsGameObject();
        }

        // Each call adds a separate entry, so the same item added twice is shown twice.
        GameObject newItemReward = Instantiate(GameController.INSTANCE.GameResources.PREFABS["Prefab/Stages/StageSelection/ItemReward"]);
        newItemReward.transform.SetParent(rewards.transform, false);

        Image itemImage = Utilities.FindTransformByName(newItemReward.transform, "Image").gameObject.GetComponent<Image>();
        Text itemText = Utilities.FindTransformByName(newItemReward.transform, "Name").gameObject.GetComponent<Text>();

        itemImage.sprite = GameController.INSTANCE.SpriteImages.GetSprite(item.Sprite);
        itemText.text = item.Name;
    }

    public void AddCash(int cash)
    {
        // this is needed because the parameter has the same name as the field.
        this.cash += cash;
    }
}
