/*
 * Pins the numeric rules under the pet jobs by calling PlayerData, its parameters, the audio
 * manager and the save directly inside a running main scene. Where a rule shows on screen, the
 * test checks the screen text as well. Parameters clamp and take their state from ratios of max,
 * and levels follow a threshold table whose bar runs from the reached threshold. Loading uses
 * defaults unless the save holds both money and the tutorial flag, and away time is applied to the
 * needs when focus returns. Save writes PlayerPrefs before Play so the scene reads them at start.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the pet jobs rest on, driven through the program's own objects in "main".</summary>
public class PetRuleTests : TestKit
{
    static PlayerData Data => PlayerData.instance;

    static int Need(ParamType type) => Data.GetParameterValue(type);

    [Fact]
    public void Parameter_ClampsAndFiresStateHandlersOnlyOnAChange()
    {
        Play("main");
        // Counters are attached before any change, so every later set is counted.
        var hunger = Data.parameters.First(p => p.type == ParamType.Hunger);
        int changes = 0, normal = 0;
        hunger.OnValueChange += () => changes++;
        hunger.OnStates[1] += () => normal++;

        hunger.SetValue(500);
        // 500 is clamped to max 200.
        Assert.Equal(200, hunger.curValue);
        hunger.AddValue(-500);
        Assert.Equal((0, ParameterValueState.Awful), (hunger.curValue, hunger.curState));

        // The thresholds are ratios of max: 0.75, 0.5, 0.25.
        var states = new[] { 150, 149, 100, 99, 50, 49 }.Select(v => { hunger.SetValue(v); return hunger.curState; });
        Assert.Equal(new[]
        {
            ParameterValueState.Perfect, ParameterValueState.Normal, ParameterValueState.Normal,
            ParameterValueState.Bad, ParameterValueState.Bad, ParameterValueState.Awful,
        }, states.ToArray());
        // Eight changes: 500→200, 200→0, then each of the six sets. Normal fires once, on entering
        // it at 149, because 100 stays Normal.
        Assert.Equal((8, 1), (changes, normal));
    }

    [Fact]
    public void Levels_FollowTheTableThenStepsUpToMaxLevel()
    {
        Play("main");
        // Running totals of 19, 20, 60, 120, 200 and 500 cross one threshold each after the first.
        // As at 413, the AddExp calls run only at ToArray.
        var levels = new[] { 19, 1, 40, 60, 80, 300 }.Select(exp => { Data.AddExp(exp); return Data.GetCurLevel(); });
        Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, levels.ToArray());
        // At 500 the pet is halfway through level 5.
        Assert.Equal(0.5f, Data.GetCurrentLevelPercant());

        Do("click LevelsClose");
        Data.AddExp(100000);
        // 100000 exp stops at level 20.
        Assert.Equal(20, Data.GetCurLevel());
        Assert.Contains("LevelsClose", Do("screen"));   // the last level shows the levels menu too
    }

    [Fact]
    public void Levels_BarRunsFromTheReachedThreshold_EffectsOnlyOnALevelChange()
    {
        // The gold makes the cake affordable, and the wait lets the kitchen open.
        NewPet("click AddGold", "click HungerButton", "wait 12");
        // Exp 1 to 10, 26, 76, 121 (levels 0 to 3 of the table 20, 60, 120, 200).
        foreach (var (gain, bar) in new[] { (9, 0.5), (16, 0.15), (50, 0.27), (45, 0.01) })
        {
            Data.AddExp(gain);
            // Compared to 2 decimals: 121 in level 3 is (121 - 120) / 80 ≈ 0.01.
            Assert.Equal(bar, Data.GetCurrentLevelPercant(), 2);
        }

        // Buying within level 3 leaves the buy menu open and the levels popup shut.
        Do("click LevelsClose", "click HungerButton", "click BuyFoodButton", "click BuyCake");
        var bought = Do("screen");
        // The cake's 5 exp makes 126, still under the 200 of level 4, so no levels popup opens.
        Assert.Contains("level: 3 exp: 126", bought);
        Assert.Contains("BuyFoodClose", bought);
        Assert.DoesNotContain("LevelsClose", bought);
    }

    [Fact]
    public void LoadData_UsesDefaultsUnlessTheSaveHoldsMoneyAndTheTutorialFlag()
    {
        Save(("money", 77), ("isFirstStart", 1), ("parameters1curValue", 120), ("food2curCount", 3));
        Play("main");
        // Without tutorialShow the saved money, hunger and food are ignored.
        Assert.Equal((0, 200, 0), (Data.GetMoney(), Need(ParamType.Hunger), Data.food[2].curCount));
        // Defaults: the level 1 reward counts as taken and the tutorial is on.
        Assert.True(Data.levelRewardGet[0] && !Data.levelRewardGet[1] && Data.tutorialShow);

        Save(("money", 77), ("isFirstStart", 1), ("parameters1curValue", 120), ("food2curCount", 3),
            ("tutorialShow", 1), ("levelRewardGet1", 1));
        Play("main");
        // With the tutorial flag present, every saved value is used.
        Assert.Equal((77, 120, 3), (Data.GetMoney(), Need(ParamType.Hunger), Data.food[2].curCount));
        Assert.True(Data.levelRewardGet[1]);
    }

    /// <summary>
    /// Writes and flushes the keys, so the next Play reads them.
    /// </summary>
    static void Save(params (string key, int value)[] prefs)
    {
        foreach (var (key, value) in prefs)
            PlayerPrefs.SetInt(key, value);
        PlayerPrefs.Save();
    }

    [Fact]
    public void AwayTime_SleepRisesWhileAsleep_CleannessStays_NotificationByLowestNeed()
    {
        NewPet("click SleepButton", "wait 12", "click LowerSleep", "tap Bed", "wait 4");
        // Falling is stopped so the values set here hold until focus is lost.
        Data.decrementer.SetDecrementedValue(false);
        Data.SetParameterValue(ParamType.Happiness, 110);
        Data.SetParameterValue(ParamType.Hunger, 125);
        var before = Data.parameters.Select(p => p.curValue).ToArray();

        // The delay is the lowest (need - 100) * decrementTime: happiness 10 * 2 s before hunger 25 * 1 s.
        Assert.Contains("Your pet needs help! in 20 s", Do("focus off"));

        PlayerData.SetDateTime("dateTime", PlayerData.GetDateTime("dateTime", DateTime.MinValue).AddSeconds(-100));
        Do("focus on");
        var after = Data.parameters.Select(p => p.curValue).ToArray();
        // In 100 s away, index 0 loses 50 and hunger (index 1) loses about 100.
        Assert.Equal(-50, after[0] - before[0]);
        Assert.InRange(after[1] - before[1], -101, -100);
        // Sleep (3) gains 20 while asleep, and cleanness (4) is unchanged.
        Assert.Equal((20, 0), (after[3] - before[3], after[4] - before[4]));

        // More than a day away counts whole: the falling needs empty, sleep fills.
        Do("focus off");
        PlayerData.SetDateTime("dateTime", PlayerData.GetDateTime("dateTime", DateTime.MinValue).AddDays(-1).AddSeconds(-10));
        Do("focus on");
        // The three falling needs reach 0, sleep fills to 200, and cleanness keeps its value.
        Assert.Equal(new[] { 0, 0, 0, 200, before[4] }, Data.parameters.Select(p => p.curValue).ToArray());
    }

    [Fact]
    public void Audio_LoopVolumeFollowsNearestDistance_DistancedSoundByThreshold()
    {
        Play("main");
        var toilet = AudioManager.instance.vehicleAuidoSources[1];
        toilet.distances.AddRange(new[] { 8f, 2.5f, 30f });
        // The nearest of 8, 2.5 and 30 is 2.5, which gives volume 0.75.
        Assert.Contains("ToiletSound toilet playing vol 0.75", Do("wait 0.1", "screen"));
        toilet.distances.RemoveRange(0, 2);
        // With only 30 left, the loop is silent.
        Assert.Contains("ToiletSound toilet playing vol 0 ", Do("wait 0.1", "screen"));

        AudioManager.instance.PlayShotSound(20);
        AudioManager.instance.PlayDistancedSound("jump", 20.5f);
        AudioManager.instance.PlayDistancedSound("win", 101);
        // A shot at 20 plays near at full volume, a jump at 20.5 plays far at 0.3, and the win at
        // 101 is not printed.
        Assert.Contains("NearSounds shot vol 1 | FarSounds jump vol 0.3", Do("screen"));
    }

    [Fact]
    public void Refusals_NearFullToiletOrSleep_PerfectHunger_PerfectZoneNeed()
    {
        NewPet("click HungerButton", "wait 12", "click HungerButton");
        Data.decrementer.SetDecrementedValue(false);
        Data.SetParameterValue(ParamType.Hunger, 150);
        // At 150 hunger is Perfect, and the pet refuses the apple.
        Assert.Contains("trigger Refuse", Do("drag AppleIcon Pet", "screen"));
        Data.SetParameterValue(ParamType.Hunger, 149);
        // At 149 it eats, and the last apple is gone.
        Assert.Contains("Apple 0", Do("drag AppleIcon Pet", "screen"));

        Do("click ToiletButton", "wait 12");
        Data.SetParameterValue(ParamType.Toilet, 150);
        var zone = Do("tap Toilet", "screen");
        // Tapping the toilet at 150 is refused, and the pet does not walk there.
        Assert.Contains("trigger Refuse", zone);
        Assert.DoesNotContain("going to", zone);
        Data.SetParameterValue(ParamType.Toilet, 170);
        // At 170 the button sends the pet nowhere, and at 169 it goes.
        Assert.DoesNotContain("going to", Do("click ToiletButton", "screen"));
        Data.SetParameterValue(ParamType.Toilet, 169);
        Assert.Contains("going to ToiletPointWay0", Do("click ToiletButton", "screen"));

        Do("wait 12", "click SleepButton", "wait 12");
        Data.SetParameterValue(ParamType.Sleep, 170);
        var sleep = Do("click SleepButton", "screen");
        // Sleep at 170 is refused the same way.
        Assert.Contains("trigger Refuse", sleep);
        Assert.DoesNotContain("going to", sleep);
    }

    [Fact]
    public void Shop_WearsOneItemOfAType()
    {
        var screen = NewPet("click AddGold", "click ShopButton", "click ShopCap", "click ShopCrown", "click ShopScarf",
            "click LevelsClose", "click ShopButton", "click ShopCap", "click ShopScarf", "click ShopCrown", "screen");
        // Wearing the crown replaces the cap, which goes back to bought, while the scarf of
        // another type stays on.
        Assert.Contains("wears CrownPrefab(Clone), ScarfPrefab(Clone)", screen);
        Assert.Contains("items: Cap bought, Crown worn, Scarf worn, Wings 80", screen);

        // Clicking the worn crown takes it off.
        Assert.Contains("wears ScarfPrefab(Clone) |", Do("click ShopCrown", "screen"));
    }

    [Fact]
    public void LevelReward_Is20PerLevelPlus10_CappedAt300()
    {
        NewPet(Enumerable.Repeat("click AddExp", 12).ToArray());
        var list = Do("click LevelButton", "screen");
        // Level 14 pays 20 × 14 + 10 = 290, and level 15's 310 is capped at 300.
        Assert.Contains("Level14Reward: 290", list);
        Assert.Contains("Level15Reward: 300", list);

        // Claiming level 15 takes money from 30 to 330.
        Assert.Contains("money: 330", Do("click Level15Get", "screen"));
    }

    [Fact]
    public void EmptyName_ShowsTheMessage_PaysAndSavesNothing()
    {
        var screen = Play("main", "click StartButton", "screen");
        Assert.Contains("MessageText: Please enter creature name", screen);
        Assert.Contains("CreateTitle", screen);
        // An empty name leaves money, exp, the first-start flag and the saved name untouched.
        Assert.Equal((0, 0, true, ""), (Data.GetMoney(), Data.GetExp(), Data.isFirstStart, PlayerPrefs.GetString("creatureName")));
    }
}
