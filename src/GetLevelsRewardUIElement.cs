/*
 * One level row in the levels popup; LevelsInfoPoppup fills its widgets and id, and the get button
 * sends that id back to claim the reward.
 */
using UnityEngine;
using UnityEngine.UI;

public class GetLevelsRewardUIElement : MonoBehaviour {

    [HideInInspector]
    public LevelsInfoPoppup levelInfoPoppup;

    public int id;
    public Image starImage;
    public Text rewardText;
    public Text simpleLevelText;
    public Text levelText;
    public Button getButton;
    public Image rewardBackImage;
    public GameObject rewardPanelGO;

    public void OnGetButtonClick()
    {
        levelInfoPoppup.GetElement( id );
    }
}
