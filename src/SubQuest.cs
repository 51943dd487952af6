/*
 * One configurable quest step. StartQuest toggles scene objects, may spawn a prefab at a random
 * listed place, spawns followers there and subscribes a counter to the event that matches its
 * type. Reaching targetCount asks QuestController to finish the stage. Quest.FinishQuest then
 * calls FinishQuest here, which removes the same handler so later events no longer count.
 */
using System;
using UnityEngine;
using System.Linq;

[Serializable]
public class SubQuest {
    public string description;
    [HideInInspector]
    public Quest mainQuest;
    [HideInInspector]
    public int id;

    public QuestType type;
    public int targetCount;
    private int curCount;
    [Header("HitQuests")]
    public NPCType targetType;

    [Header("Follow")]
    public GameObject[] followerPrefabs;
    public int followerCount;
    public PlaceType targetPlaceType;

    public GameObject[] activateAtStart;
    public GameObject[] deactivateAtStart;

    [Header("Other")]
    public GameObject prefabToSpawnAtStart;
    public Transform[] possiblePlacesTransforms;
    /// <summary>
    /// Place picked in StartQuest for prefabToSpawnAtStart; SetFollowers also spawns followers
    /// around it.
    /// </summary>
    private Transform choosedPlaceTransform;

    GameObject tempFollower;

    public void StartQuest() {
        if (type == QuestType.Destroy) {
            GameController.instance.questController.DeactivateArrow();
        }
        foreach (var item in activateAtStart) {
            item.SetActive(true);
        }
        foreach (var item in deactivateAtStart) {
            item.SetActive(false);
        }
        if (prefabToSpawnAtStart != null) {
            choosedPlaceTransform = GetRandomPlace();
            // With no listed places nothing is spawned, and choosedPlaceTransform stays null.
            if (choosedPlaceTransform != null) {
                UnityEngine.Object.Instantiate(prefabToSpawnAtStart, choosedPlaceTransform.position, choosedPlaceTransform.rotation);
            }
        }
        // Followers are placed around choosedPlaceTransform. A followerCount above 0 therefore
        // needs prefabToSpawnAtStart and at least one listed place.
        SetFollowers();
        SetStartParams();
    }

    Transform GetRandomPlace() {
        if (possiblePlacesTransforms.Length > 0) {
            return possiblePlacesTransforms[UnityEngine.Random.Range(0, possiblePlacesTransforms.Length)];
        }
        return null;
    }

    public void FinishQuest() {
        Debug.Log("Finish SubQuest");
        // Each case removes the handler that SetStartParams added for that type, so counting stops
        // once the step is over.
        switch (type) {
            case QuestType.Hit:
                GameController.instance.botController.OnBotHited -= NPCHited;
                break;
            case QuestType.Jump:
                GameController.instance.playerController.OnJump -= TargetCountMinus;
                break;
            case QuestType.ReachPlace:
                GameController.instance.questController.OnReachPlace -= TargetCountMinus;
                break;
            case QuestType.Destroy:
                GameController.instance.questController.OnObjectDestroy -= TargetCountMinus;
                break;
            case QuestType.Follow:
                GameController.instance.questController.OnFollowerDelivered -= TargetCountMinus;
                break;
        }
    }

    private void SetStartParams() {
        switch (type) {
            case QuestType.Hit:
                GameController.instance.botController.OnBotHited += NPCHited;
                GameController.instance.questController.DeactivateArrow();
                break;
            case QuestType.Jump:
                GameController.instance.playerController.OnJump += TargetCountMinus;
                break;
            case QuestType.ReachPlace:
                GameController.instance.questController.OnReachPlace += TargetCountMinus;
                break;
            case QuestType.Destroy:
                GameController.instance.questController.OnObjectDestroy += TargetCountMinus;
                break;
            case QuestType.Follow:
                // Raising OnStartFollowQuest makes every FollowerQuest subscribed to it follow the
                // player.
                if (mainQuest.OnStartFollowQuest != null) {
                    mainQuest.OnStartFollowQuest();
                }
                // Places another copy of prefabToSpawnAtStart at a random position of the first
                // city place of targetPlaceType; if there is no such place, nothing is spawned
                // here.
                var plInfo = GameController.instance.cityPlaces.FirstOrDefault(x => x.type == targetPlaceType);
                if (plInfo != null) {
                    Transform placeTr = plInfo.GetRandomPositionTransform();
                    UnityEngine.Object.Instantiate(prefabToSpawnAtStart, placeTr.position, placeTr.rotation);
                }
                GameController.instance.questController.OnFollowerDelivered += TargetCountMinus;
                break;
            default:
                break;
        }
    }

    void SetFollowers() {
        if (followerCount > 0 && followerPrefabs.Length > 0) {
            for (int i = 0; i < followerCount; i++) {
                tempFollower = UnityEngine.Object.Instantiate(followerPrefabs[UnityEngine.Random.Range(0, followerPrefabs.Length)],
                    choosedPlaceTransform.position + UnityEngine.Random.onUnitSphere * 2f, choosedPlaceTransform.rotation);
                mainQuest.followers.Add(tempFollower.AddComponent<FollowerQuest>());
            }
        }
    }

    private void NPCHited(NPCController npc) {
        if (npc.npcType == targetType) {
            TargetCountMinus();
        }
    }

    /// <summary>
    /// Counts one event. With targetCount 3, the third call finishes the stage and the row then
    /// shows 3/3; a targetCount of 0 or 1 finishes on the first event.
    /// </summary>
    private void TargetCountMinus() {
        curCount++;
        if (curCount >= targetCount) {
            GameController.instance.questController.FinishQuestStage();
        }
        // This update runs after the stage has finished, so the final count still reaches the
        // panel.
        GameController.instance.menuController.missionPanel.UpdateCurMissionInfoById(id, curCount);
    }
}
