/*
 * Marks an NPC as a quest follower. When the quest raises OnStartFollowQuest, its NPCController
 * targets the player and its speed doubles.
 */
using UnityEngine;

public class FollowerQuest : MonoBehaviour {

    public NPCController controller;

    private void Awake() {
        controller = GetComponent<NPCController>();
        GameController.instance.questController.currentQuest.OnStartFollowQuest += () => {
            controller.target = GameController.instance.playerController.transform;
            controller.speed *= 2f;
        };
    }
}
