/*
 * Owns the quest list and the events that sub-quests count. StartQuest takes the chosen quest,
 * starts it and fills the mission panel. FinishQuestStage advances the quest, and FinishQuest pays
 * out and returns to the main scene. It also points the scene arrow at the current target.
 */
using System.Collections;
using UnityEngine;

public class QuestController : MonoBehaviour {

    public int currentQuestId;

    public Quest[] quests;

    public Quest currentQuest;

    public Transform arrow;

    /// <summary>
    /// Raised by place triggers, destroyed objects and delivered followers; SubQuest adds its
    /// counter to these and removes it again.
    /// </summary>
    public System.Action OnReachPlace;
    public System.Action OnObjectDestroy;
    public System.Action OnFollowerDelivered;

    public float winDelay = 2f;

    public void SetRandomQuestId() {
        currentQuestId = Random.Range(0, quests.Length);
    }

    public void SetQuestId(int id) {
        currentQuestId = id;
    }

    public void StartQuest() {
        currentQuest = quests[currentQuestId];
        currentQuest.StartQuest();
        SetMissionInfo();
    }

    public void FinishQuestStage() {
        currentQuest.FinishQuest();
    }

    public void FinishQuest() {
        // The parameter decrements, the reward and the final sound happen only when an
        // AudioManager instance exists.
        if (AudioManager.instance != null) {
            Debug.Log("Inside finish quest");
            PlayerData.instance.AddParameterValue(ParamType.Hunger, -PlayerData.instance.onMissionHungerDecrement);
            PlayerData.instance.AddParameterValue(ParamType.Sleep, -PlayerData.instance.onMissionSleepDecrement);
            PlayerData.instance.AddParameterValue(ParamType.Toilet, -PlayerData.instance.onMissionToiletDecrement);
            PlayerData.instance.AddRewardForMission();
            AudioManager.instance.PlayFinalSound(true);
        }
        Debug.Log("Finish Quest");
        GameController.instance.menuController.ShowWinMenuWithDelay();
        // The win menu appears after menuController.winMenuDelay and the main scene loads after
        // winDelay, which are 1.5 and 2 seconds with the defaults.
        StartCoroutine(CR_EndMission());
    }

    IEnumerator CR_EndMission() {
        WaitForSeconds wfs = new WaitForSeconds(winDelay);
        yield return wfs;
        GameController.instance.sceneLoader.LoadMainScene();
    }

    void SetMissionInfo() {
        // Only quest ids 0 to 14 get a localized description, keyed by the id plus one, so quest 3
        // reads "mission4"; other ids keep the serialized text.
        for (int i = 0; i < 15; i++) {
            if (i == currentQuestId) {
                currentQuest.description = GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey("mission" + (i + 1));
            }
        }
        GameController.instance.menuController.missionPanel.ShowMissionDescription(currentQuest.description);
        // The rows must exist before SetMissionInfoById fills them by index.
        GameController.instance.menuController.missionPanel.SetInfoPanelsCount(currentQuest.subQuests.Length);
        for (int i = 0; i < currentQuest.subQuests.Length; i++) {
            for (int j = 0; j < 15; j++) {
                if (j == currentQuestId) {
                    // Each row starts at 0 of the sub-quest's targetCount. The key joins the row
                    // index with the quest id plus one, so row 1 of quest 3 is "subquest_1_4".
                    GameController.instance.menuController.missionPanel.SetMissionInfoById(i, GM.Localization.MonoSingleton<GM.Localization.LocalizationService>.Instance.GetTextByKey("subquest_" + i + "_" + (j + 1)), 0, currentQuest.subQuests[i].targetCount);
                }
            }
        }
    }

    public void ActivateArrow() {
        arrow.gameObject.SetActive(true);
    }

    public void DeactivateArrow() {
        arrow.gameObject.SetActive(false);
        Debug.Log("Deactivate Arrow");
    }

    public void SetArrowLookAt(Vector3 target) {
        arrow.LookAt(target);
    }
}
