/*
 * Level-reward list where each row shows a level and its coin reward, and reached levels can be
 * claimed once; the claimed flags live in PlayerData.levelRewardGet, indexed by row. Opening the
 * popup refreshes rows and scrolls toward the current level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelsInfoPoppup : PoppupMenu {

    public GetLevelsRewardUIElement[] elements;

    public Sprite reachedLevelStar, notReachedLevelStar;

    public Color availableRewardColor, notAvailableRewardColor;

    public ScrollRect rect;

    void Awake()
    {
        base.Awake();
        SetData();
    }

    private void SetData()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i].levelInfoPoppup = this;
            elements[i].id = i;
            elements[i].levelText.text = ( i + 1 ).ToString() + " LEVEL";
            elements[i].simpleLevelText.text = ( i + 1 ).ToString();
            // Reward is levelRewardStep times the level plus firstLevelBonusReward, clamped to
            // 0..300; with step 20 and bonus 10, level 3 gives 70 and level 20 gives 300.
            // GetElement pays by the same formula.
            elements[i].rewardText.text = Mathf.Clamp( PlayerData.instance.levelRewardStep * ( i + 1) + PlayerData.instance.firstLevelBonusReward, 0, 300).ToString();

        }
    }

    void OnEnable()
    {
        UpdateData();
        ScrollToNew();
    }

    public void ScrollToNew()
    {
        // A value of 1 is the top of the list; current level 5 of 20 gives 0.75.
        rect.verticalNormalizedPosition = 1f -  (float)PlayerData.instance.GetCurLevel() / (float)PlayerData.instance.maxLevel;
    }

    public void UpdateData()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            // Reached rows stay claimable until their flag is set; unreached rows get a disabled
            // button, and their reward panel is left as it is.
            if (i + 1 <= PlayerData.instance.GetCurLevel())
            {
                elements[i].starImage.sprite = reachedLevelStar;
                elements[i].getButton.interactable = !(PlayerData.instance.levelRewardGet[i]);
                elements[i].rewardBackImage.color = availableRewardColor;
                elements[i].rewardPanelGO.SetActive( !(PlayerData.instance.levelRewardGet[i]) );
            }
            else
            {
                elements[i].starImage.sprite = notReachedLevelStar;
                elements[i].getButton.interactable = false;
                elements[i].rewardBackImage.color = notAvailableRewardColor;
            }
        }
    }

    public void GetElement( int id)
    {
        PlayerData.instance.levelRewardGet[id] = true;
        PlayerData.instance.AddMoney( Mathf.Clamp( PlayerData.instance.levelRewardStep * ( id + 1) + PlayerData.instance.firstLevelBonusReward, 0, 300) );
        UpdateData();
    }
}
