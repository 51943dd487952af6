/*
 * Runs a quest's sub-quests one after another. StartQuest gives the current sub-quest its parent
 * and index, then starts it. FinishQuest closes it, then starts the next one or reports the whole
 * quest done to QuestController.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Quest {

    public string description;

    public SubQuest[] subQuests;
    private int currentSubQuestId = 0;

    [HideInInspector]
    public List<FollowerQuest> followers = new List<FollowerQuest>();

    public Action OnStartFollowQuest;

    public void StartQuest() {
        subQuests[currentSubQuestId].mainQuest = this;
        subQuests[currentSubQuestId].id = currentSubQuestId;
        subQuests[currentSubQuestId].StartQuest();
    }

    public void FinishQuest() {
        subQuests[currentSubQuestId].FinishQuest();
        currentSubQuestId++;
        // With two sub-quests, finishing the second makes currentSubQuestId 2, equal to the
        // length, so the whole quest ends.
        if (subQuests.Length <= currentSubQuestId) {
            GameController.instance.questController.FinishQuest();
        } else {
            StartQuest();
        }
    }
}
