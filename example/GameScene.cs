// The "game" scene (city missions) as the editor would save it, built in code.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Map (x to the right, z forward; the player starts at the origin and walks 4 units a second):
/// Bob (x = 3) and Alice (x = -3) pace between z = -1 and z = 1 (waypoints at z = -1.5 and 1.5),
/// in reach from x = 1 and x = -1;
/// the breakables Crate (6, 0, -4) and Bench (-6, 0, -4), in reach from (5, 0, -3) and (-5, 0, -3);
/// reach places Fountain (0, 0, 8) and Kiosk (8, 0, 2); the road runs along z = -10, crossed at
/// Crossing (0, 0, -10) between CrossNorth (0, 0, -6) and CrossSouth (0, 0, -14); the Ambulance
/// waits at (-12, 0, 6); Carl and Dana walk round the park (12..16, 4..12), cars round the block.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // Registering this printer under the scene name makes the host's screen command print
        // these lines in place of its generic world line for the "game" scene.
        Host.Printers["game"] = Screen;
        MainScene.Persistent();

        // The camera is raised 20 units and pulled back 12, then pitched down 60 degrees, so its
        // centre ray meets the ground near z = -12 + 20 / tan 60° ≈ -0.5, just behind the player's
        // start.
        var camera = Go<Camera>("MainCamera", null, new Vector3(0, 20, -12));
        camera.tag = "MainCamera";
        camera.transform.rotation = Quaternion.Euler(60, 0, 0);

        var controller = Go<GameController>("GameController");
        // The pause controller and scene loader sit on the game controller's own object and are
        // wired into it at the end of Build.
        var pause = controller.gameObject.AddComponent<PauseController>();
        var loader = controller.gameObject.AddComponent<SceneLoader>();
        var quests = Go<QuestController>("QuestController");
        var bots = Go<BotController>("Bots");

        // The player, with the guide arrow above its head.
        var player = Go<Rigidbody>("Player").gameObject;
        player.tag = "Player";
        // The box is raised by half its 2-unit height so it spans the ground up to y 2, like every
        // person built below.
        Box(player, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
        Body(player, new Color(1f, 0.6f, 0.2f));
        var playerController = player.AddComponent<PlayerController>();
        // The arrow is a child of the player, so it follows the player 2.5 units above its origin;
        // it stays hidden until the quests show it, and Screen then prints "off".
        var arrow = Go("Arrow", player.transform, new Vector3(0, 2.5f, 0));
        arrow.SetActive(false);

        // Places.
        var ambulance = Go("Ambulance", null, new Vector3(-12, 0, 6));
        Body(ambulance, Color.white);
        var crossing = Go<RoadCross>("Crossing", null, new Vector3(0, 0, -10));
        // These positions are local to the crossing, so (0, 0, 4) lands at world z -10 + 4 = -6
        // and the south point at -10 - 4 = -14.
        Go("CrossNorth", crossing.transform, new Vector3(0, 0, 4));
        Go("CrossSouth", crossing.transform, new Vector3(0, 0, -4));
        var fountain = Go("Fountain", null, new Vector3(0, 0, 8));
        var kiosk = Go("Kiosk", null, new Vector3(8, 0, 2));

        // Prefabs (assets: never woken, copied into the scene by the quests).
        var reachMarker = Marker<ReachPlaceQuest>("ReachMarker", new Vector3(3, 4, 3));
        var followMarker = Marker<ReachFollowPlaceQuest>("FollowMarker", new Vector3(5, 4, 5));
        // The follow marker carries the rigidbody: the followers have none, and a trigger pair needs one.
        var markerBody = followMarker.AddComponent<Rigidbody>();
        markerBody.isKinematic = true;
        markerBody.useGravity = false;
        // Each follower is built as an ordinary person at the origin and then turned into a prefab
        // for the crossing quest to copy.
        var kid = Prefab(Follower("Kid", NPCGender.Male));
        var granny = Prefab(Follower("Granny", NPCGender.Female));
        var roadCrossing = Go<CrossRoadQuest>("RoadCrossing");
        // Two followers are asked for, one from each prefab in the list.
        roadCrossing.followerPrefabs = new[] { kid, granny };
        roadCrossing.followerCount = 2;
        roadCrossing.reachPlacePrefab = reachMarker;
        roadCrossing.reachFollowPlacePrefab = followMarker;
        // The same object serves as the prefab the second quest's ReachPlace step spawns at the
        // crossing.
        Prefab(roadCrossing.gameObject);
        // Shown at the crossing while the people are led across (the follow step's spawn).
        var greenLight = Go("GreenLight");
        Body(greenLight, Color.green);
        Prefab(greenLight);
        var cube = Go("Cube");
        Body(cube, new Color(0.6f, 0.4f, 0.2f));
        Box(cube, new Vector3(1, 1, 1));
        // Each cube gets a rigidbody so copies made by the cube manager fall and roll.
        cube.AddComponent<Rigidbody>();
        Prefab(cube);

        // The menus.
        var canvas = Ui("Canvas", null).transform;
        var gameMenu = Go<GameMenu>("GameMenu", canvas);
        var nameText = Text("Name", gameMenu.transform);
        // The lambdas read controller.menuController when clicked, not now; the field is only set
        // at the end of Build, so capturing the controller is what makes these buttons work.
        Button("Pause", gameMenu.transform, () => controller.menuController.OnPauseButtonClick());
        Button("Speed05", gameMenu.transform, () => controller.DebugTimeScale(0.5f));
        Button("Speed1", gameMenu.transform, () => controller.DebugTimeScale(1f));
        Button("Speed2", gameMenu.transform, () => controller.DebugTimeScale(2f));
        var missionPanel = Ui("MissionPanel", gameMenu.transform).gameObject.AddComponent<MissionPanel>();
        // The step row is built without a parent and becomes the prefab the mission panel copies
        // once per quest step.
        var row = Ui("StepRow", null).gameObject.AddComponent<MissionInfoPanel>();
        Set(row, "missionText", Text("StepText", row.transform));
        Set(row, "missionCounterText", Text("StepCount", row.transform));
        Prefab(row.gameObject);
        Set(missionPanel, "missionInfoPanelPrefab", row.gameObject);

        var pauseMenu = Go<PauseMenu>("PauseMenu", canvas);
        Text("PauseTitle", pauseMenu.transform, "Pause");
        Button("Continue", pauseMenu.transform, () => controller.menuController.OnContinueButtonClick());
        Button("Menu", pauseMenu.transform, () => controller.menuController.OnMenuButtonClick());
        // The pause and win menus start hidden; only the game menu shows at start.
        pauseMenu.gameObject.SetActive(false);

        var winMenu = Go<WinMenu>("WinMenu", canvas);
        Text("WinTitle", winMenu.transform, "Mission complete");
        Button("Home", winMenu.transform, () => controller.menuController.OnMenuButtonClick());
        winMenu.gameObject.SetActive(false);

        // The mission description, outside the menus so a pause does not cut its timer.
        var description = Go<PoppupMessage>("Description", canvas);
        var descriptionPanel = Ui("DescriptionPanel", description.transform).gameObject;
        description.poppupGO = descriptionPanel;
        description.poppupCanvasGroup = descriptionPanel.AddComponent<CanvasGroup>();
        description.messageText = Text("DescriptionText", descriptionPanel.transform);
        description.hidePoppupButton = Button("DescriptionOk", descriptionPanel.transform);
        // The mission panel holds the description popup so it can show the mission text through
        // it.
        Set(missionPanel, "description", description);

        var menus = Go<GameMenuController>("GameMenuController");
        // All three menus are listed here for the menu controller, which also gets the player name
        // text and the mission panel.
        menus.menuGOs = new[] { gameMenu.gameObject, pauseMenu.gameObject, winMenu.gameObject };
        menus.nameText = nameText;
        menus.missionPanel = missionPanel;

        // The city.
        var city = bots.transform;
        // Bob and Alice pace to and fro at the bus stops either side of the start.
        var bobWay = Points("BobWay", new Vector3(3, 0, -1.5f), new Vector3(3, 0, 1.5f));
        var aliceWay = Points("AliceWay", new Vector3(-3, 0, 1.5f), new Vector3(-3, 0, -1.5f));
        Walker("Bob", city, new Vector3(3, 0, -1.5f), NPCGender.Male, bobWay);
        Walker("Alice", city, new Vector3(-3, 0, 1.5f), NPCGender.Female, aliceWay);
        var parkWay = Points("ParkWay", new Vector3(12, 0, 12), new Vector3(12, 0, 4),
            new Vector3(16, 0, 4), new Vector3(16, 0, 12));
        Walker("Carl", city, new Vector3(12, 0, 12), NPCGender.Male, parkWay);
        // Carl and Dana share one loop but start on opposite corners, Carl on the first point and
        // Dana on the third, so they stay apart as they go round.
        Walker("Dana", city, new Vector3(16, 0, 4), NPCGender.Female, parkWay);

        // Animals are idle lookers-around; the dog roams 4 units at speed 2, the cat 2 units at
        // speed 1.
        var dog = Npc("Dog", city, new Vector3(-8, 0, 14), NPCType.Animal, NPCState.LookAroundPoint, 2f);
        dog.walkAroundRange = 4;
        var cat = Npc("Cat", city, new Vector3(8, 0, 12), NPCType.Animal, NPCState.LookAroundPoint, 1f);
        cat.walkAroundRange = 2;

        var road = Points("Road", new Vector3(-20, 0, -10), new Vector3(20, 0, -10),
            new Vector3(20, 0, 20), new Vector3(-20, 0, 20));
        // Car1 starts on the first edge of the block, from (-20, 0, -10) to (20, 0, -10), so its
        // list begins at the corner ahead of it, (20, 0, -10), and wraps round to road[0].
        Car("Car1", city, new Vector3(-10, 0, -10), new[] { road[1], road[2], road[3], road[0] });
        // Car2 starts on the top edge, from (-20, 0, 20) back toward (20, 0, 20), so its list
        // begins at (-20, 0, 20) and keeps the same turning order as Car1.
        Car("Car2", city, new Vector3(10, 0, 20), new[] { road[3], road[0], road[1], road[2] });

        var jumpy = Npc("Jumpy", city, new Vector3(-8, 0, -2), NPCType.Human, NPCState.Idle, 1.5f);
        // Jumpy is the one person with a rigidbody, which its jump quest component pushes with a
        // velocity of 300.
        jumpy.gameObject.AddComponent<Rigidbody>();
        jumpy.gameObject.AddComponent<JumpedNPCQuest>().jumpVelocity = 300;

        var frog = Go("Frog", null, new Vector3(10, 0, -2));
        Body(frog, Color.green);
        // No gravity: the Jumper moves it; the ground stops it on the way down.
        frog.AddComponent<Rigidbody>().useGravity = false;
        var jumper = frog.AddComponent<Jumper>();
        // Jumper's private fields are set by name: a 2 second cooldown and a 2 unit jump.
        Set(jumper, "jumpCD", 2f);
        Set(jumper, "jumpDist", 2f);

        // The three fans stand one unit apart in a row at z = 16.
        Fan("Fan1", new Vector3(-14, 0, 16));
        Fan("Fan2", new Vector3(-15, 0, 16));
        Fan("Fan3", new Vector3(-16, 0, 16));

        // The two breakables are exactly what the second quest's Destroy step needs, since that
        // step counts 2.
        Breakable("Crate", new Vector3(6, 0, -4), new Vector3(1, 1, 1));
        Breakable("Bench", new Vector3(-6, 0, -4), new Vector3(2, 1, 1));
        var cubes = Go<CubeManager>("CubeManager");
        // The cube manager copies the brown cube prefab when breakables are destroyed.
        cubes.cubePrefab = cube;

        // The quests.
        quests.arrow = arrow.transform;
        // Quests run in this order; each one's steps run in their listed order.
        quests.quests = new[]
        {
            new Quest
            {
                description = "Make some noise in the street",
                subQuests = new[]
                {
                    Step(QuestType.Hit, 2, s => s.targetType = NPCType.Human),
                    Step(QuestType.Jump, 3),
                    Step(QuestType.ReachPlace, 1, s =>
                    {
                        s.prefabToSpawnAtStart = reachMarker;
                        // The marker is spawned at one of these two places, the fountain or the
                        // kiosk.
                        s.possiblePlacesTransforms = new[] { fountain.transform, kiosk.transform };
                    }),
                },
            },
            new Quest
            {
                description = "Clear the way and help people across the road",
                subQuests = new[]
                {
                    Step(QuestType.Destroy, 2),
                    Step(QuestType.ReachPlace, 1, s =>
                    {
                        // This step spawns the whole road crossing setup (followers and both
                        // markers) at the crossing.
                        s.prefabToSpawnAtStart = roadCrossing.gameObject;
                        s.possiblePlacesTransforms = new[] { crossing.transform };
                    }),
                    Step(QuestType.Follow, 2, s =>
                    {
                        s.prefabToSpawnAtStart = greenLight;
                        // This place type matches the RoadCross entry in cityPlaces, which points
                        // at the same crossing transform.
                        s.targetPlaceType = PlaceType.RoadCross;
                    }),
                },
            },
        };

        // The references are wired last, after every object they point at exists.
        controller.questController = quests;
        controller.botController = bots;
        controller.playerController = playerController;
        controller.menuController = menus;
        controller.pauseController = pause;
        controller.sceneLoader = loader;
        // Each place type is listed once with a single transform: the ambulance and the crossing.
        controller.cityPlaces = new[]
        {
            new PlaceInfo { type = PlaceType.Ambulance, positionTransforms = new[] { ambulance.transform } },
            new PlaceInfo { type = PlaceType.RoadCross, positionTransforms = new[] { crossing.transform } },
        };
    }

    /// <summary>
    /// Builds a quest step with every array empty; the optional setup callback then fills in what
    /// that step uses, as the quests above do for targets, spawns and places.
    /// </summary>
    static SubQuest Step(QuestType type, int count, System.Action<SubQuest> setup = null)
    {
        // Unity serializes the arrays empty, never null.
        var step = new SubQuest
        {
            type = type,
            targetCount = count,
            followerPrefabs = new GameObject[0],
            activateAtStart = new GameObject[0],
            deactivateAtStart = new GameObject[0],
            possiblePlacesTransforms = new Transform[0],
        };
        // Running setup after the defaults lets it replace any of the empty arrays.
        setup?.Invoke(step);
        return step;
    }

    static void Body(GameObject go, Color color)
    {
        // Each object gets its own new material named after it, so changing one body's colour
        // leaves the others alone; Screen reads that colour to spot red people.
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material { name = go.name, color = color };
    }

    /// <summary>
    /// Makes one root object per position, named after the way with its index appended, such as
    /// Road0 to Road3, and returns their transforms in order.
    /// </summary>
    static Transform[] Points(string name, params Vector3[] positions)
    {
        // The array keeps the given order, which is the order the walkers and cars visit the
        // points.
        var points = new Transform[positions.Length];
        for (int i = 0; i < positions.Length; i++)
            points[i] = Go(name + i, null, positions[i]).transform;
        return points;
    }

    /// <summary>
    /// Builds a prefab holding a component of type T and a box of the given size lifted by half its
    /// height; the reach and follow markers both come from here.
    /// </summary>
    static GameObject Marker<T>(string name, Vector3 size) where T : Component
    {
        var go = Go(name);
        go.AddComponent<T>();
        Box(go, size, true, new Vector3(0, size.y / 2, 0));
        return Prefab(go);
    }

    /// <summary>A person or animal: agent, animator, collider and a coloured body.</summary>
    static NPCController Npc(string name, Transform parent, Vector3 position, NPCType type, NPCState state, float speed)
    {
        // Every person, animal and follower is put on the "NPC" layer.
        var go = Go(name, parent, position);
        go.layer = LayerMask.NameToLayer("NPC");
        // The agent does the walking, and the animator holds the walk flag that Walker sets.
        go.AddComponent<NavMeshAgent>();
        go.AddComponent<Animator>();
        Box(go, new Vector3(1, 2, 1), false, new Vector3(0, 1, 0));
        // Animals are grey and humans blue, which sets them apart from red in Screen's output.
        Body(go, type == NPCType.Animal ? Color.gray : Color.blue);
        var npc = go.AddComponent<NPCController>();
        npc.npcType = type;
        npc.npcState = state;
        npc.speed = speed;
        // By default an NPC stops half a unit from its target; followers and cars raise this.
        npc.stopDistance = 0.5f;
        // An empty waypoint list, not null, leaves idle and look-around NPCs with nothing to walk.
        npc.waypoints = new Transform[0];
        return npc;
    }

    static NPCController Walker(string name, Transform parent, Vector3 position, NPCGender gender, Transform[] way)
    {
        // Walkers are humans that start moving at speed 1 along their way.
        var npc = Npc(name, parent, position, NPCType.Human, NPCState.Move, 1f);
        npc.gender = gender;
        npc.waypoints = way;
        // The walkers' animator starts in its walk state.
        npc.GetComponent<Animator>().SetBool("isWalk", true);
        return npc;
    }

    static GameObject Follower(string name, NPCGender gender)
    {
        // Followers are idle humans at the origin with no parent; the quest that copies them
        // places them.
        var npc = Npc(name, null, Vector3.zero, NPCType.Human, NPCState.Idle, 1.5f);
        npc.gender = gender;
        // Followers stop 1.5 units from their target, three times the default, so they keep a gap
        // from whoever they follow.
        npc.stopDistance = 1.5f;
        return npc.gameObject;
    }

    static void Car(string name, Transform parent, Vector3 position, Transform[] way)
    {
        var go = Go(name, parent, position);
        // Cars use a rigidbody and a 2 by 1.5 by 4 box instead of an agent.
        go.AddComponent<Rigidbody>();
        Box(go, new Vector3(2, 1.5f, 4), false, new Vector3(0, 0.75f, 0));
        // The obstacle makes agents steer round the cars.
        go.AddComponent<NavMeshObstacle>();
        Body(go, new Color(0.2f, 0.2f, 0.8f));
        var npc = go.AddComponent<NPCController>();
        npc.npcType = NPCType.Car;
        npc.npcState = NPCState.Move;
        // Cars move at speed 6 and count a waypoint as reached within 1 unit.
        npc.speed = 6;
        npc.stopDistance = 1;
        npc.waypoints = way;
        // Cars drive along their facing: it points at the first waypoint.
        go.transform.LookAt(way[0]);
    }

    /// <summary>
    /// A breakable is a brown box resting on the ground with the component the Destroy step counts.
    /// </summary>
    static void Breakable(string name, Vector3 position, Vector3 size)
    {
        var go = Go(name, null, position);
        Box(go, size, false, new Vector3(0, size.y / 2, 0));
        Body(go, new Color(0.6f, 0.4f, 0.2f));
        go.AddComponent<DestroyebleObject>();
    }

    /// <summary>A cheering figure by the stadium; the animations start at random times.</summary>
    static void Fan(string name, Vector3 position)
    {
        var go = Go(name, null, position);
        Body(go, Color.yellow);
        go.AddComponent<Animator>();
        // The randomizer starts the HeadShake state, so the three fans do not cheer in step.
        Set(go.AddComponent<AnimatorStartTimeRandomizer>(), "stateName", "HeadShake");
        // Each fan also carries the ally animation script on top of its own animator.
        go.AddComponent<SetAllyAnimationScript>();
    }

    // ---------------- what `screen` shows of the city ----------------

    /// <summary>The mission, the player and the guide arrow, the markers, the people, animals and
    /// cars, the breakables and their cubes, the jumpers.</summary>
    static string Screen()
    {
        // Builds one line for each topic, in a fixed order; each line ends with a newline so the
        // host can append it as it is.
        var sb = new StringBuilder();
        var game = GameController.instance;
        // Before the game controller exists there is nothing to show, so Screen returns an empty
        // string and adds no lines.
        if (game == null)
            return "";
        sb.AppendLine("mission: quest " + game.questController.currentQuestId + " | time scale " + Num(Time.timeScale));
        var player = game.playerController;
        var arrow = game.questController.arrow;
        // Shows where the arrow points only while it is active in the hierarchy, otherwise "off".
        sb.AppendLine("player: " + Vec(player.transform.position) + " | arrow " +
                      (arrow.gameObject.activeInHierarchy ? "facing " + Vec(arrow.forward) : "off"));
        // Markers are every reach marker component in the scene, plus each copy of the green
        // light, found by the "(Clone)" suffix that instantiation adds to the name.
        var markers = Object.FindObjectsOfType<ReachPlaceQuestMain>().Select(m => m.name + " " + Vec(m.transform.position))
            .Concat(Object.FindObjectsOfType<Transform>().Where(t => t.name == "GreenLight(Clone)").Select(t => t.name + " " + Vec(t.position)))
            .ToList();
        sb.AppendLine("markers: " + (markers.Count > 0 ? string.Join(" | ", markers) : "none"));
        var npcs = new List<string>();
        foreach (var npc in Object.FindObjectsOfType<NPCController>())
        {
            // A hit NPC reads "hit" even when it has a target, and an NPC with a target reads
            // "following" whatever its state.
            string state = npc.isHited ? "hit" : npc.target != null ? "following" : npc.npcState.ToString();
            var body = npc.GetComponent<Renderer>();
            // Only an exact Color.red body is flagged; any other shade prints without the mark.
            bool red = body != null && body.material.color == Color.red;
            npcs.Add(npc.name + " " + Vec(npc.transform.position) + " " + state + (red ? " (red)" : ""));
        }
        sb.AppendLine("npcs: " + string.Join(" | ", npcs));
        var breakables = Object.FindObjectsOfType<DestroyebleObject>().Select(b => b.name).ToList();
        // Cubes are counted by the clone name, so the brown cube prefab itself is left out.
        int cubes = Object.FindObjectsOfType<Transform>().Count(t => t.name == "Cube(Clone)");
        sb.AppendLine("breakables: " + (breakables.Count > 0 ? string.Join(", ", breakables) : "none") + " | cubes: " + cubes);
        // Both the hopping frog and the jumping person are listed with their height, Jumpers
        // first.
        var jumpers = Object.FindObjectsOfType<Jumper>().Select(j => j.name + " y " + Num(j.transform.position.y))
            .Concat(Object.FindObjectsOfType<JumpedNPCQuest>().Select(j => j.name + " y " + Num(j.transform.position.y)));
        sb.AppendLine("jumpers: " + string.Join(" | ", jumpers));
        return sb.ToString();
    }

    static string Vec(Vector3 v)
    {
        // One decimal per axis; for example (3, 0, -1.5) prints as "(3.0, 0.0, -1.5)".
        return "(" + Num(v.x, "0.0") + ", " + Num(v.y, "0.0") + ", " + Num(v.z, "0.0") + ")";
    }

    static string Num(float f, string format = "0.##")
    {
        // The invariant culture keeps the decimal point a dot whatever the machine's locale; with
        // "0.##", 2 prints as "2" and 0.333 as "0.33".
        return f.ToString(format, CultureInfo.InvariantCulture);
    }
}
