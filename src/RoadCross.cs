/*
 * On Awake or from the context menu, picks which of its first two children is the start and which
 * is the end, each way with about even odds. It needs at least two children.
 */
using UnityEngine;

public class RoadCross : MonoBehaviour {

    public Transform start, end;

    private void Awake() {
        SetPoints();
    }

    [ContextMenu("SetPoints")]
    void SetPoints() {
        bool b = Random.value > .5f;
        if (b) {
            start = transform.GetChild(0);
            end = transform.GetChild(1);
        } else {
            start = transform.GetChild(1);
            end = transform.GetChild(0);
        }
    }
}
