/*
 * Shows one mission step as a text plus a counter. Either setter stores its value and redraws the
 * counter, so SetMaxCountText(5) followed by SetCurCountText(2) shows "2/5".
 */
using UnityEngine;
using UnityEngine.UI;

public class MissionInfoPanel : MonoBehaviour {

    [SerializeField]
    Text missionText;
    [SerializeField]
    Text missionCounterText;

    int maxCount, curCount;

    public void SetMissionText(string s) {
        missionText.text = s;
    }

    public void SetMaxCountText(int value) {
        maxCount = value;
        RefreshCounterText();
    }

    public void SetCurCountText(int value) {
        curCount = value;
        RefreshCounterText();
    }

    void RefreshCounterText() {
        missionCounterText.text = curCount.ToString() + "/" + maxCount.ToString();
    }
}
