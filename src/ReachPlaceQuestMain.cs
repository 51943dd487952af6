/*
 * Base for quest markers: on Start it turns on the quest arrow, and every frame it points the
 * arrow at this marker.
 */
using UnityEngine;
using UnityEngine.Events;

public class ReachPlaceQuestMain : MonoBehaviour {

    Transform transform;

    private void Awake() {
        transform = GetComponent<Transform>();
    }

    private void Start() {
        GameController.instance.questController.ActivateArrow();
    }

    private void Update() {
        GameController.instance.questController.SetArrowLookAt(transform.position);
    }
}
