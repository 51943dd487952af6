/*
 * Marker the player must reach. On entry of a Player-tagged collider it raises OnReachPlace and
 * then deactivates itself, which also stops its arrow updates.
 */
using UnityEngine;
using UnityEngine.Events;

public class ReachPlaceQuest : ReachPlaceQuestMain {

    private void OnTriggerEnter(Collider other) {
        if (other.CompareTag("Player")) {
            if (GameController.instance.questController.OnReachPlace != null) {
                GameController.instance.questController.OnReachPlace();
            }
            gameObject.SetActive(false);
        }
    }
}
