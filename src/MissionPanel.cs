/*
 * Builds the mission step rows and the description popup. SetInfoPanelsCount creates the rows and
 * sizes the panel. The id taken by the other methods is a row's position in creation order.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionPanel : MonoBehaviour {

    [SerializeField]
    GameObject missionInfoPanelPrefab;
    [Header("Mission description")]
    [SerializeField]
    PoppupMessage description;
    Transform transform;
    [Header("Mission steps")]
    [SerializeField]
    float elementHeight = 100f;
    List<MissionInfoPanel> infoPanels = new List<MissionInfoPanel>();

    private void Awake() {
        transform = GetComponent<Transform>();
    }

    public void SetInfoPanelsCount(int count) {
        // Covers calls made before Awake has cached the Transform, such as from the context-menu
        // entry.
        if (transform == null) {
            transform = GetComponent<Transform>();
        }
        for (int i = 0; i < count; i++) {
            var go = Instantiate(missionInfoPanelPrefab, transform);
            go.transform.localScale = Vector3.one;
            // Rows are appended and never cleared, so a second call adds its rows after the
            // existing ones.
            infoPanels.Add(go.GetComponent<MissionInfoPanel>());
        }
        Vector2 v = GetComponent<RectTransform>().sizeDelta;
        // The height counts only this call's rows: with the default 100 and a count of 3, the
        // panel becomes 300 high.
        v.y = elementHeight * count;
        GetComponent<RectTransform>().sizeDelta = v;
    }

    public void SetMissionInfoById(int id, string text, int curValue, int maxValue) {
        infoPanels[id].SetMissionText(text);
        infoPanels[id].SetMaxCountText(maxValue);
        infoPanels[id].SetCurCountText(curValue);
    }

    public void UpdateCurMissionInfoById(int id, int curValue) {
        infoPanels[id].SetCurCountText(curValue);
    }

    public void ShowMissionDescription(string text) {
        description.Show(text);
    }

    [ContextMenu("SetCount2")]
    void SetCount2() {
        SetInfoPanelsCount(3);
    }
}
