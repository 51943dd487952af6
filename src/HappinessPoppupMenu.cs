using UnityEngine;

/// <summary>
/// Popup offering a rewarded video for a bonus, or a way into the game scene.
/// </summary>
public class HappinessPoppupMenu : PoppupMenu {

	// Use this for initialization
	void Awake ()
    {
        base.Awake();
	}

    public void OnPresentButtonClick()
    {
		// The handler removes itself once the video completes, so one reward is paid per view; one
		// left by a video that did not complete is dropped first.
		GMHZ_Show.IncentivizedComplited -= AddVideoReward;
		GMHZ_Show.IncentivizedComplited += AddVideoReward;
		GMHZ_Show.Instance.ShowIncentivized();
    }

	private void AddVideoReward()
	{
		PlayerData.instance.AddRewardForVideo();
		GMHZ_Show.IncentivizedComplited -= AddVideoReward;
	}

    public void OnMissionButtonClick()
    {
        MainController.instance.sceneLoader.LoadGameScene();
    }
}
