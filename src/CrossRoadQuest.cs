/*
 * Sets up a road-crossing task. Awake reads the start and end points from the RoadCross component
 * on a random position of the first RoadCross city place. Start spawns a reach marker at the start
 * point, spawns followers beside it and adds them to the current quest. When QuestController
 * raises OnReachPlace, a second marker is spawned at the end point.
 */
using UnityEngine;
using System.Linq;

public class CrossRoadQuest : MonoBehaviour {

    Transform start, end;

    public GameObject[] followerPrefabs;
    public int followerCount;

    public GameObject reachPlacePrefab;
    public GameObject reachFollowPlacePrefab;

    GameObject reachGO, reachFollowGO;
    GameObject tempFollower;

    private void Awake() {
        var r = GameController.instance.cityPlaces.First(x => x.type == PlaceType.RoadCross).GetRandomPositionTransform().GetComponent<RoadCross>();
        end = r.end;
        start = r.start;
    }

    private void Start() {
        reachGO = Instantiate(reachPlacePrefab, start.position, start.rotation);
        if (followerCount > 0 && followerPrefabs.Length > 0) {
            for (int i = 0; i < followerCount; i++) {
                tempFollower = Instantiate(followerPrefabs[UnityEngine.Random.Range(0, followerPrefabs.Length)],
                    start.position + UnityEngine.Random.onUnitSphere * 2f, start.rotation);
                GameController.instance.questController.currentQuest.followers.Add(tempFollower.AddComponent<FollowerQuest>());
            }
        }
        GameController.instance.questController.OnReachPlace += SpawnFollowerEndPlace;
    }

    void SpawnFollowerEndPlace() {
        reachFollowGO = Instantiate(reachFollowPlacePrefab, end.position, end.rotation);
    }
}
