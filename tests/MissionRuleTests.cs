/*
 * Checks the rules under the mission scene by acting through typed commands or direct calls on the
 * program's singletons (PlayerData, AllyController, GameController, the kitty parameters), then
 * asserting on fields and on the printed screen. Each test first builds its state with a helper
 * such as NewPet, Game or Mission, and many assertions match exact screen substrings. A change to
 * the printed format or to a reward amount therefore shows up in several tests at once.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the mission jobs rest on: the reward's kitty share, the nearest place, what a
/// step counts and when it stops, and time under the pause.</summary>
public class MissionRuleTests : MissionKit
{
    /// <summary>
    /// First throws when no object has this exact name, so a renamed NPC fails the test with an
    /// exception rather than a null.
    /// </summary>
    static NPCController Npc(string name) => Object.FindObjectsOfType<NPCController>().First(n => n.name == name);

    [Fact]
    public void MissionReward_KittyShare_SkippedFor777_AddedAndCappedAt300()
    {
        NewPet("click AddExp", "click AddExp", "click MessageClose");   // level 5: a kitty joins
        var data = PlayerData.instance;
        // Kitty needs are indexed by kitty id, so the id read from marks[0] selects the kitty that
        // just joined.
        var kitties = AllyParametersValueDectementer.instance.parameters;
        int id = AllyController.instance.marks[0];
        // Starting at 250, one reward of 30 gives 280, and a second would give 310 but is capped
        // at 300.
        kitties[id].SetValue(250);
        // Snapshot of every other kitty, compared at the end to show the share goes to the chosen
        // kitty only.
        var others = kitties.Where(k => k != kitties[id]).Select(k => k.curValue).ToArray();

        // With no kitty chosen (indexOfAlly 777, as M14 checks) the reward leaves the kitty
        // untouched.
        Do("click NoAllyButton");
        data.AddRewardForMission();
        Assert.Equal(250, kitties[id].curValue);

        Do("click AllyButton0");
        Assert.Equal(id, data.indexOfAlly);
        data.AddRewardForMission();
        Assert.Equal(280, kitties[id].curValue);
        data.AddRewardForMission();
        Assert.Equal(300, kitties[id].curValue);
        Assert.Equal(others, kitties.Where(k => k != kitties[id]).Select(k => k.curValue).ToArray());
    }

    [Fact]
    public void MissionEnd_WinMenuThenMain_AKittyOwedForALevelReachedThereJoins()
    {
        // "game" alone on a new save: no AllyController, and the mission's exp makes level 1.
        UnityEngine.Random.InitState(1);
        var alone = Game(0, Join(QuestZeroToFountain, "wait 1.6", "screen"));
        Assert.Contains("sound: win", alone);
        Assert.Contains("buttons: Home", alone);
        Assert.Equal(1, PlayerData.instance.GetCurLevel());
        // One more second after the win sends the game back to the main scene.
        Assert.Contains("scene: main", Do("wait 1", "screen"));

        Mission(0, 1, "click AddExp");
        PlayerData.instance.AddExp(361 - PlayerData.instance.GetExp());   // the mission's 40 reach level 5 here
        Do(Join(QuestZeroToFountain, "wait 1.6"));
        var back = Do("wait 1", "screen");
        // Exp is topped up to 361, and the mission's 40 makes the 401 shown here. The kitty owed
        // for that level joins on the way back.
        Assert.Contains("level: 5 exp: 401", back);
        // The backreference \1 ties the AllyButton0 entry to the same kitty digit as the kitties
        // line.
        Assert.Matches(@"kitties: Kitty(\d) 300/300 (.|\n)*AllyButton0 kitty\1", back);
    }

    [Fact]
    public void ClosestPlace_IsTheNearestOfAll()
    {
        Game(0);
        var places = new[] { new Vector3(-12, 0, 6), new Vector3(0, 0, 8), new Vector3(8, 0, 2), new Vector3(0, 0, -10) }
            .Select(at => { var t = new GameObject("Ambulance").transform; t.position = at; return t; }).ToArray();
        var info = new PlaceInfo { type = PlaceType.Ambulance, positionTransforms = places };

        // From (-8, 0, 6) the distances are 4 to places[0], about 8.2 to places[1], 16.5 to
        // places[2] and 17.9 to places[3], so the first wins.
        Assert.Same(places[0], info.GetClosesdPositionTransform(new Vector3(-8, 0, 6)));
        Assert.Same(places[1], info.GetClosesdPositionTransform(new Vector3(1, 0, 6)));
        Assert.Same(places[2], info.GetClosesdPositionTransform(new Vector3(20, 0, 0)));   // last but one
        Assert.Same(places[3], info.GetClosesdPositionTransform(new Vector3(0, 0, -30)));  // the last one
        Assert.Same(places[1], info.GetClosesdPositionTransform(new Vector3(0, 0, 8)));    // standing on it
        // At (0, 0, 2000) places[1] is 1992 away, and every other place is farther because each
        // lies at a lower z.
        Assert.Same(places[1], info.GetClosesdPositionTransform(new Vector3(0, 0, 2000))); // all far away

        // A hit person runs to the city's nearest ambulance: from Bob (3, 0, -1) the one at (8, 0, 2).
        GameController.instance.cityPlaces[0] = info;
        Do("key Horizontal 1 0.25", "key Fire1", "wait 1.5");
        var bob = Npc("Bob").transform.position;
        // From (3, 0, -1) the place at (8, 0, 2) is about 5.8 away, against 9.5 for (0, 0, 8) and
        // (0, 0, -10). Moving past x 4.5 shows Bob heading there.
        Assert.True(bob.x > 4.5f && bob.z > -0.5f, "Bob at " + bob);

        // A hit grandparent runs there too: from Alice (-3, 0, 0) the one at (0, 0, 8).
        var alice = Npc("Alice");
        // The type is changed before the hit so that the grandparent path is taken.
        alice.npcType = NPCType.GrandParent;
        alice.GetHit();
        Do("wait 1.5");
        // From (-3, 0, 0) the place at (0, 0, 8) is about 8.5 away, the nearest of the four, so a
        // z above 2 shows Alice going north to it.
        Assert.True(alice.transform.position.z > 2f, "Alice at " + alice.transform.position);
    }

    [Fact]
    public void HitStep_CountsOnlyFirstHitsOfItsTargetType()
    {
        Game(0);
        Npc("Dog").GetHit();
        Npc("Car1").GetHit();
        // The dog is marked as hit, yet neither it nor the car counts as a passer-by.
        Assert.True(Npc("Dog").isHited);
        Assert.Contains("Hit passers-by | StepCount: 0/2", Do("screen"));

        Npc("Bob").GetHit();
        // Hitting Bob a second time adds nothing: only a first hit counts.
        Npc("Bob").GetHit();
        Assert.Contains("Hit passers-by | StepCount: 1/2", Do("screen"));

        Npc("Jumpy").GetHit();
        // The second passer-by fills the step to 2/2, and the next step, Jump 0/3, appears on the
        // same line.
        Assert.Contains("Hit passers-by | StepCount: 2/2 | StepText: Jump | StepCount: 0/3", Do("screen"));
    }

    [Fact]
    public void FinishedSteps_NoLongerCount()
    {
        Game(0, HitBoth);
        Npc("Carl").GetHit();
        // Hits after the step is full leave it at 2/2.
        Npc("Jumpy").GetHit();
        Assert.Contains("Hit passers-by | StepCount: 2/2 | StepText: Jump | StepCount: 0/3", Do("screen"));

        Do(Jumps);
        var fourth = Do("key Jump", "wait 1.3", "screen");
        Assert.DoesNotContain("Finish SubQuest", fourth);
        // The jump past the third stays at 3/3 and opens the next step, not the end of the sub
        // quest.
        Assert.Contains("Jump | StepCount: 3/3 | StepText: Reach the marked place | StepCount: 0/1", fourth);
        Assert.Contains("markers: ReachMarker(Clone)", fourth);
    }

    [Fact]
    public void Pause_StopsScaledTime_NeedsKeepFalling()
    {
        Mission(0, 1);
        Do("key Horizontal 1 0.25", "key Fire1", "click Pause");
        // Snapshot taken after the pause, to measure how far hunger falls while paused.
        int hunger = PlayerData.instance.GetParameterValue(ParamType.Hunger);

        var still = Do("wait 5", "screen");
        Assert.Matches(@"Bob \([^)]*\) hit \(red\)", still);                 // Invoke waits
        Assert.Contains("DescriptionText", still);                           // WaitForSeconds waits
        // Over 5 s of pause, hunger still falls by about 5 (4 to 6), so the needs run outside the
        // paused time.
        Assert.InRange(PlayerData.instance.GetParameterValue(ParamType.Hunger), hunger - 6, hunger - 4);

        var resumed = Do("click Continue", "wait 3", "screen");
        // Once resumed, 3 s is enough for the hit mark and the description to clear.
        Assert.DoesNotContain("(red)", resumed);
        Assert.DoesNotContain("DescriptionText", resumed);
    }
}
