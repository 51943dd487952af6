/*
 * Drives the game through a text host: each test starts a scene, feeds it key, wait and click
 * commands, and checks the text that comes back, both the logged lines and the printed screens.
 * MissionKit keeps the command sequences the quests need and two ways in. Game starts the game
 * scene directly with a forced quest. Mission comes from a fresh pet in main through the popup's
 * buttons, with the random generator seeded. Later Do calls in a test carry on from the state the
 * earlier ones left, and the last three tests build objects by hand or use a sample scene.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>Starts of the mission scene and the moves its quests need.</summary>
public abstract class MissionKit : TestKit
{
    // Walks in reach of Bob, hits him, then of Alice, hits her (quest 0's hit step).
    protected static readonly string[] HitBoth = { "key Horizontal 1 0.25", "key Fire1", "key Horizontal -1 0.5", "key Fire1" };
    // Three jumps, each landed before the next.
    protected static readonly string[] Jumps = { "key Jump", "wait 1.3", "key Jump", "wait 1.3", "key Jump", "wait 1.3" };
    // Breaks the Crate, then the Bench (quest 1's destroy step).
    protected static readonly string[] BreakBoth = { "key Horizontal 1 1.25", "key Vertical -1 0.75", "key Fire1", "key Horizontal -1 2.5", "key Fire1", "wait 0.1" };
    // Quest 0 with the Fountain drawn as its place (seed 1): hits, jumps, then the marker is reached.
    protected static readonly string[] QuestZeroToFountain = Join(HitBoth, Jumps, "key Horizontal 1 0.25", "key Vertical 1 1.6");

    /// <summary>Starts "game" alone with the quest forced (the debug id), then the commands.</summary>
    protected static string Game(int quest, params string[] commands)
    {
        Host.Start("game", () => PlayerData.instance.debugLevelId = quest);
        // Only the commands' output is returned, so a test that wants the opening screen must
        // include "screen" among them.
        return Do(commands);
    }

    /// <summary>A new pet, the commands in "main", then the happiness popup's mission button into
    /// "game" with the quest forced; the seed, set as the scene loads, picks its places.</summary>
    protected string Mission(int quest, int seed, params string[] inMain)
    {
        NewPet(Join(inMain, "click HappinessButton", "click MissionButton"));
        // SceneManager loads scenes only at an end of frame. The quest id and seed set here, after
        // the clicks and before the wait, are therefore in place when the game scene is built.
        PlayerData.instance.debugLevelId = quest;
        UnityEngine.Random.InitState(seed);
        return Do("wait 2");
    }

    /// <summary>
    /// Strings are taken as they are and string arrays are spread in order, so Join(HitBoth, "key
    /// Jump") gives five commands. Any other argument type fails the cast.
    /// </summary>
    protected static string[] Join(params object[] parts) =>
        parts.SelectMany(p => p is string s ? new[] { s } : (string[])p).ToArray();

    /// <summary>
    /// With (?m), ^ and $ match at each line break, so this gives the first whole line starting
    /// with head, or an empty string when none does. head is read as a regex pattern.
    /// </summary>
    protected static string Line(string screen, string head) => Regex.Match(screen, "(?m)^" + head + ".*$").Value;
}

/// <summary>One test a job of the mission scene and the free components (jobs.md G1–G9, C1–C3).</summary>
public class MissionJobTests : MissionKit
{
    [Fact]
    public void G1_MissionStart()
    {
        // Quest 0 opens with all three of its steps at zero.
        var start = Game(0, "screen");
        Assert.Contains("mission: quest 0", start);
        Assert.Contains("StepText: Hit passers-by | StepCount: 0/2 | StepText: Jump | StepCount: 0/3 | StepText: Reach the marked place | StepCount: 0/1", start);
        Assert.Contains("DescriptionText: Make some noise in the street", start);

        // After 3.5 s of play the description line is gone, while the step counts are still shown.
        var later = Do("wait 3.5", "screen");
        Assert.DoesNotContain("DescriptionText", later);
        Assert.Contains("StepCount: 0/2", later);
    }

    [Fact]
    public void G2_HitStep()
    {
        // A quarter second to the right brings the player in reach of Bob, and one hit counts 1 of
        // 2.
        var first = Game(0, "key Horizontal 1 0.25", "key Fire1", "screen");
        Assert.Contains("sound: man_ouch", first);
        Assert.Matches(@"Bob \([^)]*\) hit \(red\)", first);
        Assert.Contains("Hit passers-by | StepCount: 1/2", first);

        var second = Do("key Horizontal -1 0.5", "key Fire1", "wait 8", "screen");
        Assert.Contains("sound: woman_ouch", second);
        Assert.Contains("Hit passers-by | StepCount: 2/2", second);
        // Only the npcs line is checked, so other screen lines that name them do not affect the
        // result.
        Assert.DoesNotContain("Bob", Line(second, "npcs:"));   // gone into the ambulance
        Assert.DoesNotContain("Alice", Line(second, "npcs:"));
    }

    [Fact]
    public void G3_JumpStep()
    {
        var one = Game(0, Join(HitBoth, "key Jump", "screen"));
        Assert.Contains("Jump | StepCount: 1/3", one);

        var three = Do("wait 1.3", "key Jump", "wait 1.3", "key Jump", "wait 1.3", "screen");
        Assert.Contains("Jump | StepCount: 3/3", three);
        // Finishing the jump step brings out the reach marker for the quest's last step.
        Assert.Contains("markers: ReachMarker(Clone)", three);
    }

    [Fact]
    public void G4_ReachStep()
    {
        Mission(0, 1);
        // With seed 1 the marker stands at z 8, and 1.5 s up leaves the player at z 6, just short.
        // The next half second reaches it, counts the step and removes the marker.
        var marked = Do(Join(HitBoth, Jumps, "key Horizontal 1 0.25", "key Vertical 1 1.5", "screen"));
        Assert.Contains("markers: ReachMarker(Clone) (0.0, 0.0, 8.0)", marked);
        Assert.Contains("player: (0.1, 0.0, 6.0) | arrow facing (-0.0, -0.8, 0.6)", marked);
        Assert.Contains("Reach the marked place | StepCount: 0/1", marked);

        var reached = Do("key Vertical 1 0.5", "screen");
        Assert.Contains("Reach the marked place | StepCount: 1/1", reached);
        Assert.Contains("markers: none", reached);
    }

    [Fact]
    public void G5_DestroyStep()
    {
        // Quest 1 starts at the destroy step. Breaking the Crate leaves the Bench and one cube,
        // and breaking the Bench leaves three cubes and brings out a reach marker.
        var one = Game(1, "key Horizontal 1 1.25", "key Vertical -1 0.75", "key Fire1", "screen");
        Assert.Contains("breakables: Bench | cubes: 1", one);
        Assert.Contains("Break things | StepCount: 1/2", one);

        var two = Do("key Horizontal -1 2.5", "key Fire1", "wait 0.1", "screen");
        Assert.Contains("breakables: none | cubes: 3", two);
        Assert.Contains("Break things | StepCount: 2/2", two);
        Assert.Contains("markers: ReachMarker(Clone)", two);
    }

    [Fact]
    public void G6_FollowStep()
    {
        Mission(1, 2);
        // With seed 2 the walk after BreakBoth reaches the road crossing. The follow marker stands
        // at z -14 past the green light at z -10, and two clones start following.
        var crossing = Do(Join(BreakBoth, "key Horizontal 1 1.25", "key Vertical -1 0.75", "screen"));
        Assert.Contains("Go to the road crossing | StepCount: 1/1", crossing);
        Assert.Contains("markers: FollowMarker(Clone) (0.0, 0.0, -14.0) | GreenLight(Clone) (0.0, 0.0, -10.0)", crossing);
        Assert.Equal(2, Regex.Matches(crossing, @"Clone\) \([^)]*\) following").Count);

        var led = Do("key Vertical -1 1", "key Vertical -1 1", "screen");
        Assert.Contains("Lead the people across the road | StepCount: 2/2", led);
    }

    [Fact]
    public void G7_MissionComplete()
    {
        // Level 5 brings a kitty, chosen to share the reward; 40 s lower its need below the cap.
        Mission(0, 1, "click AddExp", "click AddExp", "click MessageClose", "click AllyButton0", "click LowerHappiness", "wait 40");
        // Stops half a second short of the marker, so the values read next are those from just
        // before the quest ends.
        Do(Join(HitBoth, Jumps, "key Horizontal 1 0.25", "key Vertical 1 1.5"));
        var data = PlayerData.instance;
        int happiness = data.GetParameterValue(ParamType.Happiness), hunger = data.GetParameterValue(ParamType.Hunger);
        var kitty = AllyParametersValueDectementer.instance.parameters[data.indexOfAlly];
        int kittyNeed = kitty.curValue;

        var done = Do("key Vertical 1 0.5", "screen");
        Assert.Contains("Reach the marked place | StepCount: 1/1", done);
        Assert.Contains("sound: win", done);
        // The checks use ranges rather than exact values, because half a second of play runs
        // between the reading and the check.
        Assert.InRange(data.GetParameterValue(ParamType.Happiness), happiness + 29, happiness + 30);
        Assert.InRange(kitty.curValue, kittyNeed + 29, kittyNeed + 30);
        Assert.InRange(data.GetParameterValue(ParamType.Hunger), hunger - 3, hunger - 2);

        var back = Do("wait 2.5", "screen");
        Assert.Contains("scene: main", back);
        Assert.Contains("money: 35 | level: 5 exp: 441", back);
    }

    [Fact]
    public void G8_Pause()
    {
        // Two screens taken one second apart while paused must show the same npcs line, so nothing
        // moved at time scale 0.
        var paused = Game(0, "click Pause", "screen", "wait 1", "screen");
        Assert.Contains("time scale 0", paused);
        Assert.Contains("buttons: Continue | Menu", paused);
        var npcs = Regex.Matches(paused, "(?m)^npcs:.*$");
        Assert.Equal(npcs[0].Value, npcs[1].Value);

        var resumed = Do("click Continue", "wait 1", "screen");
        Assert.Contains("time scale 1", resumed);
        Assert.NotEqual(npcs[1].Value, Line(resumed, "npcs:"));

        Assert.Contains("time scale 2", Do("click Speed2", "screen"));
        var menu = Do("click Pause", "click Menu", "wait 1", "screen");
        Assert.Contains("scene: main", menu);
        // Time.timeScale is static and outlives the scene, so leaving through Menu after Speed2
        // must put it back to 1.
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void G9_CityLife()
    {
        var start = Game(0, "screen");
        // Bob starts at z -1.5. Fan1 must report a random normalized start time, and 2.5 s later
        // its trigger and state text must differ from the start.
        Assert.Contains("Bob (3.0, 0.0, -1.5) Move", start);
        Assert.Matches(@"Fan1: trigger -, state HeadShake start 0\.\d\d", start);   // a random start time

        var second = Do("wait 1", "screen");
        Assert.Contains("Bob (3.0, 0.0, -0.5) Move", second);          // 1 unit a second on its way
        Assert.Contains("Car1 (-3.8, 0.0, -10.0) Move", second);       // 6 units a second
        Assert.DoesNotContain("Dog (-8.0, 0.0, 14.0)", second);        // roams
        Assert.Contains("jumpers: Frog y 0.97", second);

        var later = Do("wait 1.5", "screen");
        Assert.Matches(@"Jumpy y 0\.[1-9]", later);
        Assert.NotEqual(Regex.Match(start, "Fan1: [^|]*").Value, Regex.Match(later, "Fan1: [^|]*").Value);
    }

    [Fact]
    public void C1_PopUp3DMessage()
    {
        // Built without a scene: a camera tagged MainCamera at z -10 and a message at x 10, with
        // fields set through SceneKit.Set.
        var camera = new GameObject("Camera");
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -10);
        var go = new GameObject("Message");
        go.transform.position = new Vector3(10, 0, 0);
        var text = go.AddComponent<TextMesh>();
        var message = go.AddComponent<PopUp3DMessage>();
        SceneKit.Set(message, "textMesh", text);
        SceneKit.Set(message, "defShowTime", 0.5f);
        // The first frame hides the message, so it is inactive before anything shows it.
        Engine.Frame();
        Assert.False(go.activeSelf);

        message.ShowMessage("+5");
        Engine.Frame();
        Assert.True(go.activeSelf);
        Assert.Equal("+5", text.text);
        // Its readable side faces the camera: a text mesh's forward points away from the viewer.
        Assert.True(Vector3.Distance(go.transform.forward, (go.transform.position - camera.transform.position).normalized) < 0.01f);

        // defShowTime was set to 0.5, so half a second of frames hides it again.
        Engine.Run(0.5f);
        Assert.False(go.activeSelf);
    }

    [Fact]
    public void C2_TweenSamples()
    {
        // At 0.5 s the cubes have risen to y 1.07 and the target has turned 72 degrees. At 2 s the
        // cubes are back at y 0.07 and the target is squashed to scale y 0.23. By 8.5 s the target
        // rests at (2, 0, 0).
        Host.Start("tweens");
        var rising = Do("wait 0.5", "screen");
        Assert.Contains("CubeA (-4.07, 1.07, 0.00) | CubeB (-2.07, 1.07, 0.00)", rising);
        Assert.Contains("Target (3.07, 1.07, 0.00) turned 72.00 scale y 1.00", rising);

        var squashed = Do("wait 1.5", "screen");
        Assert.Contains("CubeA (-3.07, 0.07, 0.00) | CubeB (-1.07, 0.07, 0.00)", squashed);   // back again
        Assert.Contains("Target (5.93, 2.00, 0.00) turned 135.00 scale y 0.23", squashed);

        var rest = Do("wait 6.5", "screen");
        Assert.Contains("Target (2.00, 0.00, 0.00) turned 0.00 scale y 1.00", rest);          // four loops done
        Assert.DoesNotContain("CubeA (-3.07, 0.07, 0.00)", rest);                               // the cubes go on
    }

    [Fact]
    public void C3_MultiKeyDictionary()
    {
        // Indexing an outer key that is missing adds an empty inner map. After map["kitty"] and
        // map["dog"], Count is 2 although only one value was stored.
        var map = new MultiKeyDictionary<string, int, string>();
        Assert.False(map.ContainsKey("kitty", 1));
        Assert.Empty(map);

        map["kitty"][1] = "purr";
        Assert.True(map.ContainsKey("kitty", 1));
        Assert.False(map.ContainsKey("kitty", 2));
        Assert.Empty(map["dog"]);
        Assert.Equal(2, map.Count);
    }
}
