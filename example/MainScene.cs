// The "main" (pet) and "loading" scenes as the editor would save them, built in code.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// World (x to the right, z forward, the ground at y = 0): the pet walks around the origin (FreePoint,
/// range 3) inside the StartPoint trigger (12 x 10); trips leave it to LeftPoint (x = -9) or RightPoint
/// (x = 9), and come back in from x = -7 or x = 7; the toilet (ToiletPoint, -3, 0, 8) and the bed
/// (SleepPoint, 3, 0, 8) lie outside the trigger, so the pet walks back into it. The camera stands at
/// (0, 1, -10) looking along z; for the wash it moves to the pet + (0, 1, -4), with the tools 2 units in
/// front of it. The points' triggers are floor pads (0.2 high): the pet's body box (NPC) enters them, its
/// bubble place (PetBody, 0.6 to 1.4 high, where the soap's bubbles stick) does not. Screen-space UI hangs under Canvas at (0, 0), so a RectTransform's world position is its
/// screen position (1080 x 1920).
/// </summary>
public static class MainScene
{
    static readonly Color Green = new Color(0f, 1f, 0f, 1f);
    static readonly Color Yellow = new Color(1f, 1f, 0f, 1f);
    static readonly Color Orange = new Color(1f, 0.5f, 0f, 1f);
    static readonly Color Red = new Color(1f, 0f, 0f, 1f);

    /// <summary>
    /// What survives scene loads: AudioManager (first), the notification service and PlayerData with
    /// its two decrementers. A second copy (a reloaded "main", or "game") gives way to the kept one.
    /// </summary>
    public static void Persistent()
    {
        // Every audio source is made a child of the AudioManager object, and t is reused as that
        // parent for all of them.
        var audio = Go<AudioManager>("AudioManager");
        var t = audio.transform;
        audio.backgroundAudioSource = Source("Music", t);
        audio.otherAudioSource = Source("Effects", t);
        audio.playerWalkingSource = Source("Walking", t);
        audio.playerWalkingSource.clip = Clip("steps");
        audio.playerWashAudio = Source("WashAudio", t);
        audio.playerWashAudio.clip = Clip("shower");
        // The shower clip is attached now, but this source starts disabled and does not play until
        // something enables it.
        audio.playerWashAudio.enabled = false;
        // Positions in this array are fixed here: menuMusic is [0] and ingame is [1].
        audio.backgroundClips = new[] { Clip("menuMusic"), Clip("ingame") };
        // Fourteen effect clips. Their array positions act as their indices, so inserting a clip
        // shifts the index of every later entry.
        audio.clips = new[]
        {
            Clip("tap"), Clip("add_money"), Clip("eat_food"), Clip("snore"), Clip("man_ouch"), Clip("woman_ouch"),
            Clip("object_hit"), Clip("jump"), Clip("attack"), Clip("win"), Clip("lose"),
            Clip("explosion_at_tank"), Clip("explosion_in_air"), Clip("shot"),
        };
        // There are two distance bands: sounds reported within 20 units play at full volume, and
        // those within 100 play at 0.3.
        audio.distancedAudios = new[]
        {
            new DistancedAudioSource { audioSource = Source("NearSounds", t), distance = 20, volume = 1f },
            new DistancedAudioSource { audioSource = Source("FarSounds", t), distance = 100, volume = 0.3f },
        };
        // Looping sounds whose volume follows the nearest reported distance: [1] the toilet, [2] bad mood.
        audio.vehicleAuidoSources = new[]
        {
            Loop("VehicleSound", "engine", t, 50),
            Loop("ToiletSound", "toilet", t, 10),
            Loop("BadMoodSound", "bad_mood", t, 10),
        };

        // The notification service is created next to the audio, in the part that persists across
        // scenes.
        Go<GM_Notifications>("GM_Notifications");

        // The decrementers go first: PlayerData.Awake reads AllyParametersValueDectementer.instance.
        var dataGO = Go("PlayerData");
        // The two decrementers and PlayerData share the one PlayerData object.
        var decrementer = dataGO.AddComponent<ParametersValueDectementer>();
        var allyDecrementer = dataGO.AddComponent<AllyParametersValueDectementer>();
        var data = dataGO.AddComponent<PlayerData>();

        // There are five needs, each starting full at 200 of 200. Happiness and Sleep use a
        // decrementTime of 2, and the other three use 1.
        data.parameters = new[]
        {
            Need(ParamType.Happiness, 2, "Cry"),
            Need(ParamType.Hunger, 1, "Hungry"),
            Need(ParamType.Toilet, 1, "NeedToilet"),
            Need(ParamType.Sleep, 2, "Yawn"),
            Need(ParamType.Cleanness, 1, "Dirty"),
        };
        // IDs follow the array order: Happiness 0, Hunger 1, Toilet 2, Sleep 3 and Cleanness 4.
        for (int i = 0; i < data.parameters.Length; i++)
            data.parameters[i].ID = i;
        // Thresholds run downward from 0.75 to 0. Read as a fraction of the maximum, a need at 120
        // of 200 (0.6) reaches Normal's 0.5 but not Perfect's 0.75.
        data.statesData = new[]
        {
            new ParameterState { state = ParameterValueState.Perfect, minStateValue = 0.75f, stateIndicatorColor = Green },
            new ParameterState { state = ParameterValueState.Normal, minStateValue = 0.5f, stateIndicatorColor = Yellow },
            new ParameterState { state = ParameterValueState.Bad, minStateValue = 0.25f, stateIndicatorColor = Orange },
            new ParameterState { state = ParameterValueState.Awful, minStateValue = 0f, stateIndicatorColor = Red },
        };
        // decrementer.parameters gets the same array instance as data.parameters, not a copy, so a
        // value changed through one is seen through the other.
        data.decrementer = decrementer;
        decrementer.parameters = data.parameters;
        data.allyDecrementer = allyDecrementer;

        // There are four kitties, all of type Happiness with 300 of 300 and a decrementTime of 1.
        // Their IDs 0 to 3 match avatars kitty0 to kitty3.
        var kitties = new Parameter[4];
        for (int i = 0; i < kitties.Length; i++)
        {
            // An empty animationBadStateName gives the kitties no bad-state animation name, unlike
            // the pet's needs.
            kitties[i] = new Parameter
            {
                ID = i, type = ParamType.Happiness, maxValue = 300, curValue = 300, decrementTime = 1,
                animationBadStateName = "", avatar = Sprite("kitty" + i),
            };
        }
        // The kitties' needs go only to the ally decrementer, while PlayerData.parameters keeps
        // the pet's five.
        allyDecrementer.parameters = kitties;

        // Only the apple starts with one in stock; the fish and cake keep the default curCount of
        // 0. Dearer food fills more hunger: 5 buys 40, 10 buys 80 and 20 buys 150.
        data.food = new[]
        {
            new Food { name = "Apple", sprite = Sprite("apple"), cost = 5, hungerValue = 40, curCount = 1 },
            new Food { name = "Fish", sprite = Sprite("fish"), cost = 10, hungerValue = 80 },
            new Food { name = "Cake", sprite = Sprite("cake"), cost = 20, hungerValue = 150 },
        };

        // There are two items each for the Hat and Spine places, which match the HatPlace and
        // SpinePlace that Skin puts on every skin.
        data.shopItems = new[]
        {
            Item("Cap", ShopItemType.Hat, 20),
            Item("Crown", ShopItemType.Hat, 60),
            Item("Scarf", ShopItemType.Spine, 25),
            Item("Wings", ShopItemType.Spine, 80),
        };

        // Three avatars in the same order as the three skins below: cat, dog, fox.
        data.avatars = new[] { Sprite("cat"), Sprite("dog"), Sprite("fox") };
        data.listAlly = new List<GameObject>();
        data.indexOfAlly = 777;   // no kitty chosen yet
        data.sleepDecrementDelay = 10;
        data.maxLevel = 20;
        // Four exp steps, with the last equal to 200, the same value as expLevelStep.
        data.expLevelSteps = new[] { 20, 60, 120, 200 };
        // One debug "add exp" (200) is one level past the table, so levels 5, 10 and 15 are each met.
        data.expLevelStep = 200;
        // One reward flag per level: 20 entries, matching maxLevel and the 20 rows of the levels
        // popup.
        data.levelRewardGet = new bool[20];
        // This is the scene the loading scene loads next, as its own summary describes.
        data.loadSceneName = "game";
    }

    /// <summary>
    /// This helper gives each audio source its own named child object under parent.
    /// </summary>
    static AudioSource Source(string name, Transform parent)
    {
        return Go<AudioSource>(name, parent);
    }

    /// <summary>
    /// The loop source starts silent at volume 0. maxVolume of 1 and maxDistance bound how loud it
    /// grows and over what range.
    /// </summary>
    static VehicleEngineAudioSource Loop(string name, string clip, Transform parent, float maxDistance)
    {
        var source = Source(name, parent);
        source.clip = Clip(clip);
        source.volume = 0;
        // A looping source that plays on awake: src only sets its volume.
        source.Play();
        return new VehicleEngineAudioSource { audioSource = source, maxVolume = 1f, maxDistance = maxDistance };
    }

    /// <summary>
    /// The avatar sprite is named after the need in lower case, so ParamType.Hunger looks for
    /// "hunger".
    /// </summary>
    static Parameter Need(ParamType type, int decrementTime, string badAnimation)
    {
        return new Parameter
        {
            type = type, maxValue = 200, curValue = 200, decrementTime = decrementTime,
            animationBadStateName = badAnimation, avatar = Sprite(type.ToString().ToLowerInvariant()),
        };
    }

    /// <summary>
    /// Each item gets a model object named name + "Prefab" (for example "CapPrefab") with a
    /// MeshRenderer, turned into a prefab. Its sprite is the lower-case name, for example "cap".
    /// </summary>
    static ShopItem Item(string name, ShopItemType type, int cost)
    {
        var model = Go(name + "Prefab");
        model.AddComponent<MeshRenderer>();
        return new ShopItem { type = type, cost = cost, itemSprite = Sprite(name.ToLowerInvariant()), prefab = Prefab(model) };
    }

    public static void Build()
    {
        // The persistent objects are built first, so the audio, the notifications and PlayerData
        // are in place before any scene script below is added.
        Persistent();

        // Made before the other scripts so its Start (which opens a menu) runs first.
        var mainGO = Go("MainController");
        var main = mainGO.AddComponent<MainController>();
        // The SceneLoader sits on the same object as MainController.
        main.sceneLoader = mainGO.AddComponent<SceneLoader>();
        Go<Sconre>("Sconre");

        var cameraGO = Go("MainCamera", null, new Vector3(0, 1, -10));
        // The MainCamera tag is what Unity's Camera.main looks up.
        cameraGO.tag = "MainCamera";
        cameraGO.AddComponent<Camera>();

        // ---------------- the world ----------------
        Go("Ground");
        var sky = Go("Sky").transform;
        // Sun and Moon share one place under Sky and only the sun starts active. Both are handed
        // to the day/night controller in the wiring below.
        var sun = Go("Sun", sky, new Vector3(0, 8, 10));
        var moon = Go("Moon", sky, new Vector3(0, 8, 10));
        moon.SetActive(false);

        // The five rooms are children of the scene mover. All but the living room are switched off
        // at the end of Build.
        var rooms = Go<MoveOnSceneController>("Rooms");
        var livingRoom = Go("LivingRoom", rooms.transform);
        var toiletRoom = Go("ToiletRoom", rooms.transform);
        var bedroom = Go("Bedroom", rooms.transform);
        var kitchen = Go("Kitchen", rooms.transform);
        var bathroom = Go("Bathroom", rooms.transform);

        // Event points: trigger boxes, each with the way that leads into it.
        var pointsRoot = Go("Points").transform;
        // StartPoint is the big 12 x 10 pad around the origin, and its single way point is its own
        // centre.
        var startPoint = Point("StartPoint", EventPoinType.Start, pointsRoot, new Vector3(0, 0, 0), new Vector3(12, 0.2f, 10),
            new Vector3(0, 0, 0));
        // Side trips have two way points: the entry at x = -7 first, then the point itself at x =
        // -9. RightPoint mirrors this at 7 and 9.
        var leftPoint = Point("LeftPoint", EventPoinType.Left, pointsRoot, new Vector3(-9, 0, 0), new Vector3(2, 0.2f, 2),
            new Vector3(-7, 0, 0), new Vector3(-9, 0, 0));
        var rightPoint = Point("RightPoint", EventPoinType.Right, pointsRoot, new Vector3(9, 0, 0), new Vector3(2, 0.2f, 2),
            new Vector3(7, 0, 0), new Vector3(9, 0, 0));
        // EventPoinType has no Forward; the Start type keeps points.First(Start) on points[0].
        var forwardPoint = Point("ForwardPoint", EventPoinType.Start, pointsRoot, new Vector3(0, 0, -9), new Vector3(2, 0.2f, 2),
            new Vector3(0, 0, -7), new Vector3(0, 0, -9));
        // The toilet and sleep points each have one way point, their own centre, which lies
        // outside StartPoint's pad at z = 8.
        var toiletPoint = Point("ToiletPoint", EventPoinType.Toilet, pointsRoot, new Vector3(-3, 0, 8), new Vector3(2, 0.2f, 2),
            new Vector3(-3, 0, 8));
        var sleepPoint = Point("SleepPoint", EventPoinType.Sleep, pointsRoot, new Vector3(3, 0, 8), new Vector3(2, 0.2f, 2),
            new Vector3(3, 0, 8));

        // The room objects a tap reaches: the toilet and the bed, with what they show while in use.
        var toilet = Go<EventZone>("Toilet", toiletRoom.transform, new Vector3(-3, 0.5f, 9));
        // A 1 x 1 x 1 box on the toilet gives a tap something to hit.
        Box(toilet.gameObject, new Vector3(1, 1, 1));
        toilet.pointType = EventPoinType.Toilet;
        toilet.addedParamType = ParamType.Toilet;
        // The toilet's delay is 0.1 and the bed's is 0.3.
        toilet.delay = 0.1f;
        // This object hangs 1 unit above the toilet, hidden until the zone activates it.
        var toiletPixels = Go("ToiletPixels", toilet.transform, new Vector3(0, 1, 0));
        toiletPixels.SetActive(false);
        toilet.activateOnEnterObjects = new[] { toiletPixels };

        var bed = Go<EventZone>("Bed", bedroom.transform, new Vector3(3, 0.5f, 9));
        Box(bed.gameObject, new Vector3(2, 1, 2));
        bed.pointType = EventPoinType.Sleep;
        bed.addedParamType = ParamType.Sleep;
        bed.delay = 0.3f;
        var zzz = Go("SleepZzz", bed.transform, new Vector3(0, 1.5f, 0));
        zzz.SetActive(false);
        bed.activateOnEnterObjects = new[] { zzz };

        // The pet: agent, rigidbody and body box on layer NPC; the wash's bubble place is a child box.
        var petGO = Go("Pet");
        // The NPC layer must exist in the project's layer settings, because it is looked up by
        // name at run time.
        petGO.layer = LayerMask.NameToLayer("NPC");
        var agent = petGO.AddComponent<NavMeshAgent>();
        // The agent moves at 3 units a second and stops within 0.2 of its target.
        agent.speed = 3f;
        agent.stoppingDistance = 0.2f;
        var body = petGO.AddComponent<Rigidbody>();
        // The body is kinematic and ignores gravity, so the agent moves it, not physics. Having a
        // Rigidbody still lets its box raise trigger events with the point pads.
        body.isKinematic = true;
        body.useGravity = false;
        // The body box is 1 unit high with its centre raised 0.5, so it spans y 0 to 1 and
        // overlaps the pads' 0 to 0.2.
        Box(petGO, new Vector3(1, 1, 1), false, new Vector3(0, 0.5f, 0));
        var pet = petGO.AddComponent<CharacterControl>();
        // Above the points' floor pads, so only the body box enters and leaves them.
        var petBody = Go("PetBody", petGO.transform, new Vector3(0, 1, 0));
        petBody.layer = LayerMask.NameToLayer("BubblePlace");
        // At 1.2 wide the bubble box sticks out past the 1-unit body box on x and z.
        Box(petBody, new Vector3(1.2f, 0.8f, 1.2f));

        // Skins follow the avatar order (cat, dog, fox). Only the cat stays active at start.
        var skins = new[] { Skin("CatSkin", petGO.transform), Skin("DogSkin", petGO.transform), Skin("FoxSkin", petGO.transform) };
        skins[1].SetActive(false);
        skins[2].SetActive(false);
        var tears = Go("Tears", petGO.transform, new Vector3(0, 1.2f, -0.5f));
        tears.SetActive(false);
        var think = Go("PetThink", petGO.transform, new Vector3(0, 2, 0));
        var thinkMessage = think.AddComponent<PopUp3DMessage>();
        Set(thinkMessage, "textMesh", think.AddComponent<TextMesh>());
        Set(thinkMessage, "defShowTime", 2f);
        var freePoint = Go("FreePoint", null, new Vector3(0, 0, 0));

        pet.skinGOs = skins;
        // The animator comes from the first skin, the one left active.
        pet.animator = skins[0].GetComponent<Animator>();
        // StartPoint must stay at index 0. ForwardPoint shares the Start type, so
        // points.First(Start) still finds the real start.
        pet.points = new[] { startPoint, leftPoint, rightPoint, forwardPoint, toiletPoint, sleepPoint };
        pet.freePoint = freePoint.transform;
        pet.horseThink = thinkMessage;
        pet.tiers = tears.transform;
        pet.walkingPointRange = 3;
        pet.badStateThrowDelay = 5;
        // An empty way, not null, so the pet starts with no route.
        pet.way = new Transform[0];

        // The kitties (hidden until they join) with their world-space need gauges, and the ally dog.
        var allies = Go<AllyController>("Kitties");
        // The four kitties sit at the corners (±4, 0, ±3) around the pet's walking area.
        var kittyPlaces = new[] { new Vector3(-4, 0, 3), new Vector3(4, 0, 3), new Vector3(-4, 0, -3), new Vector3(4, 0, -3) };
        for (int i = 0; i < 4; i++)
        {
            var kitty = Go("Kitty" + i, allies.transform, kittyPlaces[i]);
            kitty.AddComponent<Animator>();
            // Each kitty's gauge is built by the same Gauge helper as the HUD, under the kitty's
            // own transform 1.5 above it.
            Gauge("Kitty" + i + "Gauge", kitty.transform, new Vector2(0, 1.5f));
            kitty.SetActive(false);
            // The AllyData entries follow kitty order, so entry i is Kitty i.
            allies.listOfAllies.Add(new AllyData { allyGO = kitty });
        }
        // The kitties stay active in every room (src reads a kitty's activeInHierarchy as "joined"):
        // what ParamsPanel shows only in the living room, with the ally dog, is the kitties' corner.
        var kittyCorner = Go("KittyCorner", null, new Vector3(0, 0, 5));
        var allyDog = Go("AllyDog", null, new Vector3(5, 0, 5));
        allyDog.AddComponent<Animator>();
        // The ally dog gets its own Animator and animation script and sits at (5, 0, 5).
        allyDog.AddComponent<SetAllyAnimationScript>();

        // The wash tools ride in front of the camera (shown only while washing).
        var courtship = Go<CourtshipController>("Courtship");
        // The tools are children of the camera, so they move with it when the wash places the
        // camera near the pet.
        var washTools = Go("WashTools", cameraGO.transform);
        washTools.SetActive(false);
        // The sponge sits 2 units in front of the camera, the same offset later given as
        // courtship.dragPosition.
        var sponge = Go("Sponge", washTools.transform, new Vector3(0, 0, 2));
        Box(sponge, new Vector3(0.4f, 0.4f, 0.4f));
        var spongeDrag = sponge.AddComponent<DraggedObject>();
        var soaping = sponge.AddComponent<Soaping>();
        // Soaping gets its drag handler and two transforms: the tip it casts from and the model it
        // moves.
        soaping.draggedObject = spongeDrag;
        soaping.raycasterTransform = Go("SpongeTip", sponge.transform).transform;
        soaping.spongeModelTransform = Go("SpongeModel", sponge.transform).transform;
        // The bubble prefab is built once here and handed to Soaping.
        soaping.bubblePrefab = BubblePrefab();
        // The sponge starts hidden and is reached through the soap stage's intractableObject.
        sponge.SetActive(false);

        var shower = Go("Shower", washTools.transform, new Vector3(0, 0, 2));
        Box(shower, new Vector3(0.4f, 0.4f, 0.4f));
        var showerDrag = shower.AddComponent<DraggedObject>();
        var wash = shower.AddComponent<Wash>();
        wash.draggedObject = showerDrag;
        wash.raycasterTransform = Go("ShowerNozzle", shower.transform).transform;   // looks along z, at the pet
        var water = Go("ShowerWater", shower.transform, new Vector3(0, 0, 0.5f));
        water.SetActive(false);
        // The water object is the shower's "particle system" field. It is hidden until used.
        wash.washParticleSystem = water;
        shower.SetActive(false);

        var soapStage = Go<CourtshipStage>("SoapStage", courtship.transform);
        soapStage.intractableObject = sponge;
        var showerStage = Go<CourtshipStage>("ShowerStage", courtship.transform);
        showerStage.intractableObject = shower;
        // Soap comes first and shower second. Only the shower stage clears bubbles, and both add
        // 0.1 to progress per step.
        courtship.stages = new[]
        {
            new CourtshipStageData { info = soapStage, isNeedClearBubbles = false, stageProgressValueIncrement = 0.1f },
            new CourtshipStageData { info = showerStage, isNeedClearBubbles = true, stageProgressValueIncrement = 0.1f },
        };
        // The wash belongs to the Cleanness room, the one whose scene info also shows the wash
        // button.
        courtship.cleaningZone = SceneType.Cleanness;
        courtship.mainCameraPosition = new Vector3(0, 1, -4);
        courtship.mainCameraEuler = Vector3.zero;
        // This matches the sponge's and shower's local z of 2.
        courtship.dragPosition = new Vector3(0, 0, 2);
        courtship.spriteStartProcess = Sprite("wash_start");
        courtship.spriteEndProcess = Sprite("wash_end");
        // WashTools is switched on when the wash starts.
        courtship.objectsToActivateAtStartCourtship = new[] { washTools };

        // ---------------- the UI ----------------
        var canvas = Ui("Canvas", null).transform;

        // Creature menu (menuGOs[0]).
        var creatureMenu = Go<CreatureSetMenu>("CreatureMenu", canvas);
        var cm = creatureMenu.transform;
        // The Rect extension at the end of the class lets a created element be positioned in one
        // chained line.
        Text("CreateTitle", cm, "Name your pet").Rect().anchoredPosition = new Vector2(540, 1500);
        creatureMenu.nameInputField = Field("NameInput", cm, new Vector2(540, 1300));
        // At places the button and returns it, so it can be assigned directly.
        creatureMenu.startGameButton = At(Button("StartButton", cm), 540, 300);
        // The gender toggle reports every change to CreatureSetMenu.OnChangeGender. The picture
        // beside it starts on the male sprite.
        var genderToggle = Ui("GenderToggle", cm, new Vector2(300, 1100)).gameObject.AddComponent<Toggle>();
        genderToggle.gameObject.AddComponent<Image>();
        genderToggle.onValueChanged.AddListener(creatureMenu.OnChangeGender);
        creatureMenu.genderPictureInfoImage = Image("GenderPicture", cm, Sprite("male"));
        creatureMenu.genderPictureInfoImage.Rect().anchoredPosition = new Vector2(780, 1100);
        creatureMenu.genderInfo = new[]
        {
            new GenderPictureInfo { gender = PlayerData.PlayerGender.Male, sprite = Sprite("male") },
            new GenderPictureInfo { gender = PlayerData.PlayerGender.Female, sprite = Sprite("female") },
        };
        // The arrows step through the pet's skins one at a time, -1 to the left and +1 to the
        // right.
        At(Button("SkinLeft", cm, () => pet.MoveSkin(-1)), 150, 860);
        At(Button("SkinRight", cm, () => pet.MoveSkin(1)), 930, 860);
        // The creature menu starts hidden.
        creatureMenu.gameObject.SetActive(false);

        // Main menu (menuGOs[1]): the HUD.
        var mainMenu = Go<MainMenu>("MainMenu", canvas);
        var mm = mainMenu.transform;
        // The MenuController is a root object, not under the canvas.
        var menu = Go<MenuController>("MenuController");

        var paramsPanel = Go<ParamsPanel>("ParamsPanel", mm);
        var names = new[] { "Happiness", "Hunger", "Toilet", "Sleep", "Cleanness" };
        paramsPanel.elements = new ParamUIElement[5];
        for (int i = 0; i < 5; i++)
        {
            // Five gauges in a row at y 1780, at x 140, 340, 540, 740 and 940.
            paramsPanel.elements[i] = Gauge(names[i] + "Button", paramsPanel.transform, new Vector2(140 + i * 200, 1780));
        }
        paramsPanel.shopButton = At(Button("ShopButton", mm, () => menu.ShowShopPoppupMenu()), 980, 1600);

        var expPanel = Go<ExpPanel>("ExpPanel", mm);
        // The level button opens the levels popup, and its text child shows the level, starting at
        // "0".
        expPanel.lvlRoot = At(Button("LevelButton", expPanel.transform, () => menu.ShowLevelsInfoPoppupMenu()), 100, 1600);
        expPanel.levelText = Text("LevelText", expPanel.lvlRoot.transform, "0");
        var expBar = Image("ExpBar", expPanel.transform);
        expBar.Rect().anchoredPosition = new Vector2(400, 1600);
        expPanel.fillImage = Image("ExpFill", expBar.transform);
        // The exp fill starts empty.
        expPanel.fillImage.fillAmount = 0;

        var namePanel = Go<NamePanel>("NamePanel", mm);
        namePanel.nameText = Text("NameText", namePanel.transform);
        namePanel.nameText.Rect().anchoredPosition = new Vector2(540, 1660);

        var moneyText = Text("MoneyText", mm, "0");
        moneyText.Rect().anchoredPosition = new Vector2(900, 1680);

        // Tapping the pet's area: every third tap flies a coin from the pet to the money counter.
        var tapZoneButton = At(Button("TapZone", mm), 540, 860);
        // At 1080 x 1000 around (540, 860), the zone covers the full width and, with a centred
        // pivot, y from 360 to 1360.
        tapZoneButton.GetComponent<RectTransform>().sizeDelta = new Vector2(1080, 1000);
        var tapZone = tapZoneButton.gameObject.AddComponent<TapZone>();
        tapZoneButton.onClick.AddListener(tapZone.OnTap);
        var coinFlyer = Go<MoveObject>("CoinFlyer", mm);
        // The coin flies from the tap zone's centre to the money text's place at (900, 1680), once
        // per trip since isNeedLoops is false, over 1 second.
        coinFlyer.startPlace = Ui("CoinStart", coinFlyer.transform, new Vector2(540, 860));
        coinFlyer.endPlace = Ui("CoinTarget", coinFlyer.transform, new Vector2(900, 1680));
        var coin = Image("Coin", coinFlyer.transform, Sprite("coin"));
        coin.Rect().anchoredPosition = new Vector2(540, 860);
        coin.gameObject.SetActive(false);
        coinFlyer.movebleTransform = coin.Rect();
        coinFlyer.duration = 1f;
        coinFlyer.isNeedLoops = false;
        tapZone.moveObject = coinFlyer;
        // Tapping is switched off for the length of a wash.
        courtship.objectsToDeactivateAtStartCourtship = new[] { tapZoneButton.gameObject };

        // The wash button shows in the bathroom only; its bar while washing.
        courtship.courtshipStartButton = At(Button("WashButton", mm), 980, 300);
        // The wash button starts with the wash_start sprite, the same one given as
        // spriteStartProcess.
        courtship.courtshipStartButton.GetComponent<Image>().sprite = Sprite("wash_start");
        // The progress slider is hidden until washing.
        var slider = Ui("WashProgress", mm, new Vector2(540, 200)).gameObject.AddComponent<Slider>();
        slider.gameObject.SetActive(false);
        courtship.progressSlider = slider;

        // Who shares the mission reward: the kitties' buttons (filled as they join) and "no ally". Outside
        // the menus: the saved kitties fill their buttons at Start, whichever menu is open.
        var getAva = Go<GetAva>("AllyBar", canvas);
        getAva.allyButtons = new List<GameObject>();
        getAva.GOs = new List<GameObject>();
        for (int i = 0; i < 4; i++)
        {
            // The four kitty buttons sit at x 140, 280, 420 and 560 on y 150. Each has a hidden
            // frame, and index i in allyButtons matches index i in GOs.
            var allyButton = At(Button("AllyButton" + i, getAva.transform), 140 + i * 140, 150);
            var frame = Go("AllyFrame" + i, allyButton.transform);
            frame.SetActive(false);
            getAva.allyButtons.Add(allyButton.gameObject);
            getAva.GOs.Add(frame);
        }
        // The "no ally" button comes after them, at x 760.
        var noAlly = At(Button("NoAllyButton", getAva.transform), 760, 150);
        noAlly.gameObject.AddComponent<NoAllyWithMe>();

        // ---------------- popups (each object is its own panel, hidden until shown) ----------------
        var happiness = Popup<HappinessPoppupMenu>("HappinessPopup", canvas, "HappinessClose");
        // The happiness popup has two choices side by side: a present and a mission.
        At(Button("PresentButton", happiness.transform, () => happiness.OnPresentButtonClick()), 340, 900);
        At(Button("MissionButton", happiness.transform, () => happiness.OnMissionButtonClick()), 740, 900);

        // Food rows sit at (0, 0), so the drag icon's parent space is the canvas space of the drop zone;
        // the food waits above the pet, so feeding drags it down (not an upward swipe).
        var hunger = Popup<HungerPoppupMenu>("HungerPopup", canvas, "HungerClose");
        // The drop zone has the same place and size as the tap zone, the area in front of the pet.
        var dropZone = Ui("DropZone", canvas, new Vector2(540, 860));
        dropZone.sizeDelta = new Vector2(1080, 1000);
        hunger.elements = new FoodUIElement[3];
        var foodNames = new[] { "Apple", "Fish", "Cake" };
        for (int i = 0; i < 3; i++)
        {
            var row = Go<FoodUIElement>(foodNames[i] + "Food", hunger.transform);
            // The three foods sit at x 240, 540 and 840. The picture and its drag icon share one
            // place, with the count 80 below.
            var x = 240 + i * 300;
            row.foodImage = Image(foodNames[i] + "Image", row.transform);
            row.foodImage.Rect().anchoredPosition = new Vector2(x, 1500);
            row.foodImageToDrag = Image(foodNames[i] + "Icon", row.transform);
            row.foodImageToDrag.Rect().anchoredPosition = new Vector2(x, 1500);
            row.foodImageToDragGO = row.foodImageToDrag.gameObject;
            var drag = row.foodImageToDragGO.AddComponent<DraggObject>();
            // Drags are measured in the canvas's space, the same space the drop zone lives in.
            drag.rootObjectTransform = canvas;
            drag.dropZoneTransform = dropZone;
            row.foodCountText = Text(foodNames[i] + "Count", row.transform, "0");
            row.foodCountText.Rect().anchoredPosition = new Vector2(x, 1420);
            hunger.elements[i] = row;
        }
        // From the hunger popup the player can open the food shop.
        At(Button("BuyFoodButton", hunger.transform, () => menu.ShowBuyFoodPoppupMenu()), 540, 200);

        var buyFood = Popup<BuyFoodPoppup>("BuyFoodPopup", canvas, "BuyFoodClose");
        buyFood.elements = new BuyFoodUIElement[3];
        for (int i = 0; i < 3; i++)
        {
            // The buy rows run down the screen at y 1300, 1050 and 800, in the same order as
            // data.food.
            var y = 1300 - i * 250;
            var row = Go<BuyFoodUIElement>("Buy" + foodNames[i] + "Row", buyFood.transform);
            row.foodImage = Image("Buy" + foodNames[i] + "Image", row.transform);
            row.foodImage.Rect().anchoredPosition = new Vector2(200, y);
            row.foodNameText = Text("Buy" + foodNames[i] + "Name", row.transform);
            row.foodNameText.Rect().anchoredPosition = new Vector2(400, y);
            row.costText = Text("Buy" + foodNames[i] + "Cost", row.transform);
            row.costText.Rect().anchoredPosition = new Vector2(600, y);
            row.countText = Text("Buy" + foodNames[i] + "Count", row.transform);
            row.countText.Rect().anchoredPosition = new Vector2(750, y);
            // Each buy button calls its own row's OnBuyButton.
            row.buyButton = At(Button("Buy" + foodNames[i], row.transform, row.OnBuyButton), 900, y);
            buyFood.elements[i] = row;
        }
        var buyFoodMoney = Text("BuyFoodMoney", buyFood.transform, "0");
        buyFoodMoney.Rect().anchoredPosition = new Vector2(900, 1500);

        var levels = Popup<LevelsInfoPoppup>("LevelsPopup", canvas, "LevelsClose");
        // The level rows go under the ScrollRect's object.
        levels.rect = Go<ScrollRect>("LevelsList", levels.transform);
        levels.reachedLevelStar = Sprite("star");
        levels.notReachedLevelStar = Sprite("star_empty");
        levels.availableRewardColor = Yellow;
        levels.notAvailableRewardColor = new Color(0.5f, 0.5f, 0.5f, 1f);
        levels.elements = new GetLevelsRewardUIElement[20];
        for (int i = 0; i < 20; i++)
        {
            var n = "Level" + (i + 1);
            // Rows step down 150 each, so Level20 lands at 1500 - 19 * 150 = -1350, below the
            // 1920-high screen.
            var y = 1500 - i * 150;
            var row = Go<GetLevelsRewardUIElement>(n, levels.rect.transform);
            row.starImage = Image(n + "Star", row.transform);
            row.starImage.Rect().anchoredPosition = new Vector2(150, y);
            row.levelText = Text(n + "Title", row.transform);
            row.levelText.Rect().anchoredPosition = new Vector2(350, y);
            row.simpleLevelText = Text(n + "Number", row.transform);
            // The level number shares its place with the star, at x 150.
            row.simpleLevelText.Rect().anchoredPosition = new Vector2(150, y);
            row.rewardPanelGO = Go(n + "RewardPanel", row.transform);
            row.rewardBackImage = Image(n + "RewardBack", row.rewardPanelGO.transform);
            row.rewardBackImage.Rect().anchoredPosition = new Vector2(650, y);
            row.rewardText = Text(n + "Reward", row.rewardPanelGO.transform);
            row.rewardText.Rect().anchoredPosition = new Vector2(650, y);
            // The reward back, text and Get button sit under the reward panel, so hiding that
            // panel hides all three.
            row.getButton = At(Button(n + "Get", row.rewardPanelGO.transform, row.OnGetButtonClick), 900, y);
            levels.elements[i] = row;
        }

        var shop = Popup<ShopPoppup>("ShopPopup", canvas, "ShopClose");
        var itemNames = new[] { "Cap", "Crown", "Scarf", "Wings" };
        shop.elements = new ShopUIElement[4];
        for (int i = 0; i < 4; i++)
        {
            var n = "Shop" + itemNames[i];
            // A 2 x 2 grid: i = 0 at (200, 1200), 1 at (700, 1200), 2 at (200, 700) and 3 at (700,
            // 700).
            var x = 200 + (i % 2) * 500;
            var y = 1200 - (i / 2) * 500;
            var button = At(Button(n, shop.transform), x, y);
            // The element lives on its own button, and a click calls OnElementClick.
            var element = button.gameObject.AddComponent<ShopUIElement>();
            button.onClick.AddListener(element.OnElementClick);
            element.selectButton = button;
            element.itemImage = Image(n + "Image", button.transform);
            element.costPanel = Go(n + "CostPanel", button.transform);
            element.costText = Text(n + "Cost", element.costPanel.transform);
            // The use panel and the worn mark are images on the button, kept as their objects.
            element.usePanle = Image(n + "UsePanel", button.transform, Sprite("use")).gameObject;
            element.usedImageGO = Image(n + "Worn", button.transform, Sprite("worn")).gameObject;
            shop.elements[i] = element;
        }
        var shopMoney = Text("ShopMoney", shop.transform, "0");
        shopMoney.Rect().anchoredPosition = new Vector2(900, 1500);

        // The message popup stays outside the menus, so it shows over either of them.
        var message = Go<PoppupMessage>("MessagePopup", canvas);
        message.poppupGO = Go("MessagePanel", message.transform);
        message.poppupCanvasGroup = message.poppupGO.AddComponent<CanvasGroup>();
        message.messageText = Text("MessageText", message.poppupGO.transform);
        message.messageText.Rect().anchoredPosition = new Vector2(540, 1200);
        message.hidePoppupButton = At(Button("MessageClose", message.poppupGO.transform), 540, 1000);
        // Messages stay up 3 seconds by default.
        message.standerdMessageShowTime = 3;

        // Tutorial panels (only when the tutorial flag is off); each "next" goes on to the next step.
        var tutorial = Go<TutorialController>("Tutorial");
        var tutorialTexts = new[]
        {
            "Your pet is hungry: open the kitchen and feed it",
            "Take your pet to the toilet",
            "Your pet is sleepy: tap the bed",
        };
        tutorial.tutorialsGO = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            var panel = Go("Tutorial" + i, canvas);
            Text("Tutorial" + i + "Text", panel.transform, tutorialTexts[i]).Rect().anchoredPosition = new Vector2(540, 1400);
            // Each panel's next button calls ActivateNextTutorial.
            At(Button("TutorialNext" + i, panel.transform, tutorial.ActivateNextTutorial), 540, 1250);
            panel.SetActive(false);
            tutorial.tutorialsGO[i] = panel;
        }
        // The tutorial is given the bed's event zone.
        tutorial.sleepEventZone = bed;

        // The black screen over everything: its own object stays on, the black panel shows while fading.
        var blackScreen = Go<BlackScreen>("BlackScreen", canvas);
        // The black panel starts fully transparent and inactive, and fades over 0.5 seconds.
        blackScreen.canvasGroup = Ui("Black", blackScreen.transform).gameObject.AddComponent<CanvasGroup>();
        blackScreen.canvasGroup.alpha = 0;
        blackScreen.canvasGroup.gameObject.SetActive(false);
        blackScreen.fadeTime = 0.5f;

        // Debug panel (development builds): gold, exp, each need up or down, clear the save.
        var debug = Go<ForDebug>("Debug", canvas);
        var debugPanel = Go("DebugPanel", debug.transform);
        // The debug panel is the one object listed for the debug switch.
        debug.activateIsDebugObjects = new[] { debugPanel };
        var dp = debugPanel.transform;
        At(Button("AddGold", dp, menu.AddGoldDebug), 80, 1000);
        At(Button("AddExp", dp, menu.AddExpDebug), 80, 900);
        for (int i = 1; i <= 5; i++)
        {
            // A fresh copy per pass, so each lambda keeps its own id. Capturing the loop variable
            // i itself would leave every button with the value it ends at.
            int id = i;
            // Button names come from the enum's own names for the values 1 to 5.
            var need = ((ParamType)id).ToString();
            // Rows step down 100 from y 800 to 400. Refill is at x 80 and Lower at x 180.
            At(Button("Refill" + need, dp, () => menu.RefillParam(id)), 80, 900 - i * 100);
            At(Button("Lower" + need, dp, () => menu.DecreaseParam(id)), 180, 900 - i * 100);
        }
        // The kept PlayerData (a reloaded scene's own copy is gone by then).
        At(Button("ClearData", dp, () => PlayerData.instance.ClearData()), 80, 300);

        // ---------------- wiring ----------------
        main.menuController = menu;
        main.characterControl = pet;
        main.moveOnSceneController = rooms;
        main.dayNightController = Go<DayNightController>("DayNight");
        main.dayNightController.dayObjects = new[] { sun };
        main.dayNightController.nightObjects = new[] { moon };
        main.tutorialController = tutorial;
        main.courtshipController = courtship;
        // The ally controller is handed the kitties' corner object, not the Kitties
        // AllyController.
        main.allyController = kittyCorner;
        main.allyAnimal = allyDog;
        // The controller also gets the bed's Zzz object, which the bed itself lists for
        // activation.
        main.activateOnEnterObject = zzz;

        // The index order here is the one the comments above name: the creature menu is [0] and
        // the main menu (HUD) is [1].
        menu.menuGOs = new[] { creatureMenu.gameObject, mainMenu.gameObject };
        // The five popups are listed in the order they were built.
        menu.poppupMenus = new PoppupMenu[] { happiness, hunger, buyFood, levels, shop };
        // poppupMessage is given through Set by its name rather than assigned directly.
        Set(menu, "poppupMessage", message);
        menu.paramsPanel = paramsPanel;
        menu.expPanel = expPanel;
        menu.namePanel = namePanel;
        menu.blackScreen = blackScreen;
        // The HUD, buy-food and shop money texts are all handed to the menu.
        menu.moneyTexts = new[] { moneyText, buyFoodMoney, shopMoney };

        // Each scene type lists the objects it turns on. Toilet and Sleep include the toilet and
        // bed themselves, and Cleanness includes the wash button.
        rooms.sceneInfos = new[]
        {
            new SceneInfo { type = SceneType.Main, activateAtStartGOs = new[] { livingRoom } },
            new SceneInfo { type = SceneType.Toilet, activateAtStartGOs = new[] { toiletRoom, toilet.gameObject } },
            new SceneInfo { type = SceneType.Sleep, activateAtStartGOs = new[] { bedroom, bed.gameObject } },
            new SceneInfo { type = SceneType.Food, activateAtStartGOs = new[] { kitchen } },
            new SceneInfo { type = SceneType.Cleanness, activateAtStartGOs = new[] { bathroom, courtship.courtshipStartButton.gameObject } },
        };
        // Only the living room, the Main scene's object, stays active at start. The wash button is
        // hidden until the bathroom shows it.
        toiletRoom.SetActive(false);
        bedroom.SetActive(false);
        kitchen.SetActive(false);
        bathroom.SetActive(false);
        courtship.courtshipStartButton.gameObject.SetActive(false);
    }

    /// <summary>The "loading" scene: a bar while the next scene (PlayerData.loadSceneName) loads.</summary>
    public static void Loading()
    {
        // The loading scene builds only its own canvas, with a slider at y 300 and a label above
        // it.
        var canvas = Ui("Canvas", null).transform;
        var loading = Go<Loading>("Loading", canvas);
        loading.loadingSlider = Ui("LoadingSlider", canvas, new Vector2(540, 300)).gameObject.AddComponent<Slider>();
        Text("LoadingText", canvas, "Loading...").Rect().anchoredPosition = new Vector2(540, 400);
    }

    // ---------------- pieces ----------------

    static EventPoint Point(string name, EventPoinType type, Transform parent, Vector3 position, Vector3 size, params Vector3[] way)
    {
        // Way points are made under parent, as siblings of the point, not as its children.
        var point = Go<EventPoint>(name, parent, position);
        point.type = type;
        // The trigger box is lifted 0.1, so a pad 0.2 high spans y 0 to 0.2.
        Box(point.gameObject, size, true, new Vector3(0, 0.1f, 0));
        point.way = new Transform[way.Length];
        for (int i = 0; i < way.Length; i++)
            point.way[i] = Go(name + "Way" + i, parent, way[i]).transform;
        return point;
    }

    /// <summary>A skin: its animator (standing) and the places where bought items are worn.</summary>
    static GameObject Skin(string name, Transform pet)
    {
        var skin = Go(name, pet);
        var animator = skin.AddComponent<Animator>();
        animator.SetBool("isStay", true);
        // The hat sits at 1.1, just above the 1-unit body box. The spine place is at 0.8, a little
        // behind it.
        var hat = Go<ItemPlace>("HatPlace", skin.transform, new Vector3(0, 1.1f, 0));
        hat.type = ShopItemType.Hat;
        var spine = Go<ItemPlace>("SpinePlace", skin.transform, new Vector3(0, 0.8f, -0.2f));
        spine.type = ShopItemType.Spine;
        return skin;
    }

    /// <summary>A need gauge: indicator image with its fill, the button, and the pulse.</summary>
    static ParamUIElement Gauge(string name, Transform parent, Vector2 position)
    {
        var button = Button(name, parent);
        button.GetComponent<RectTransform>().anchoredPosition = position;
        var element = button.gameObject.AddComponent<ParamUIElement>();
        element.selectButton = button;
        // The indicator is the button's own Image. The fill is a separate child image.
        element.indicatorImage = button.GetComponent<Image>();
        // The fill's name drops "Button", so "HappinessButton" gets "HappinessFill". A kitty gauge
        // such as "Kitty0Gauge" has no "Button" in its name and gets "Kitty0GaugeFill".
        element.indicatorFillImage = Image(name.Replace("Button", "") + "Fill", button.transform);
        var scale = button.gameObject.AddComponent<ScaleObject>();
        scale.sclaebleTransform = button.GetComponent<RectTransform>();
        // The pulse is a DOTween yoyo between the normal scale and 1.1, half a second each way,
        // not started on Start.
        scale.type = DG.Tweening.LoopType.Yoyo;
        scale.endScale = 1.1f;
        scale.duration = 0.5f;
        scale.isSacleOnStart = false;
        element.scaleObject = scale;
        return element;
    }

    /// <summary>A popup menu: the component's object is its panel, hidden until first shown.</summary>
    static T Popup<T>(string name, Transform canvas, string closeName) where T : Poppup
    {
        var popup = Go<T>(name, canvas);
        // The panel is the popup's own object, so hiding the panel hides the whole popup.
        popup.poppupGO = popup.gameObject;
        popup.poppupCanvasGroup = popup.gameObject.AddComponent<CanvasGroup>();
        // Every popup's close button sits top right at (980, 1750).
        popup.hidePoppupButton = At(Button(closeName, popup.transform), 980, 1750);
        popup.poppupFadeTime = 0.5f;
        popup.gameObject.SetActive(false);
        return popup;
    }

    static GameObject BubblePrefab()
    {
        // The Bubble tag and layer must both exist in the project, because they are looked up by
        // name.
        var bubble = Go<Bubble>("Bubble").gameObject;
        bubble.tag = "Bubble";
        bubble.layer = LayerMask.NameToLayer("Bubble");
        // A 0.3 trigger box, kept as a prefab for Soaping to spawn.
        Box(bubble, new Vector3(0.3f, 0.3f, 0.3f), true);
        return Prefab(bubble);
    }

    static InputField Field(string name, Transform parent, Vector2 position)
    {
        // An Image is added next to the InputField.
        var field = Ui(name, parent, position).gameObject.AddComponent<InputField>();
        field.gameObject.AddComponent<Image>();
        return field;
    }

    static Button At(Button button, float x, float y)
    {
        // This returns the same button, so placing can be chained onto its creation.
        button.GetComponent<RectTransform>().anchoredPosition = new Vector2(x, y);
        return button;
    }

    static RectTransform Rect(this Component c)
    {
        // The cast throws InvalidCastException if c's transform is a plain Transform, so use Rect
        // only on UI objects.
        return (RectTransform)c.transform;
    }
}
