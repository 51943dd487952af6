/*
 * Delivery point for followers. When an NPC-layer collider with a FollowerQuest enters, that
 * component is removed, the NPC loses its target and OnFollowerDelivered is raised.
 */
using UnityEngine;
using UnityEngine.Events;

public class ReachFollowPlaceQuest : ReachPlaceQuestMain {

    private void OnTriggerEnter(Collider other) {
        if (other.gameObject.layer == LayerMask.NameToLayer("NPC")) {
            if (other.GetComponent<FollowerQuest>()) {
                // Once FollowerQuest is gone, the same NPC is not counted again on a later entry.
                Destroy(other.GetComponent<FollowerQuest>());

                other.GetComponent<NPCController>().target = null;
                if (GameController.instance.questController.OnFollowerDelivered != null) {
                    GameController.instance.questController.OnFollowerDelivered();
                }
            }
        }
    }
}
