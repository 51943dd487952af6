/*
 * Plays each job of the pet scene end to end through typed host commands, then checks the printed
 * screen, the PlayerData singleton and PlayerPrefs. Most tests start from NewPet, which names a
 * pet Rex and presses start, and then chain clicks, waits, drags and taps. Do joins everything the
 * commands print, so an assertion can match output from any command in the chain. Many expected
 * numbers follow from the program's prices and rates: the start's 30 money and 1 exp, the cap's 20
 * money and 25 exp, food at 10 money and 5 exp, and AddExp's 200 exp.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>One test a job of the pet scene (jobs.md M1–M19), played through the example's commands.</summary>
public class PetJobTests : TestKit
{
    /// <summary>
    /// Reads the current value of one need from PlayerData.
    /// </summary>
    static int Need(ParamType type) => PlayerData.instance.GetParameterValue(type);

    [Fact]
    public void M01_CreatePet()
    {
        var menu = Play("main", "screen");
        // On a save with no pet, main opens on the create menu.
        Assert.Contains("CreateTitle: Name your pet", menu);

        var screen = Do("type NameInput Rex", "click StartButton", "wait 10", "screen");
        // Starting pays 30 money and 1 exp, and after 10 s hunger has fallen from 200 to 190.
        Assert.Contains("money: 30 | level: 0 exp: 1", screen);
        Assert.Contains("Hunger 190/200", screen);
        // The name is stored under creatureName in PlayerPrefs.
        Assert.Equal("Rex", PlayerPrefs.GetString("creatureName"));
    }

    [Fact]
    public void M02_GenderAndSkin()
    {
        var first = Play("main", "click GenderToggle", "click SkinRight", "screen");
        // A single toggle click turns the pet Female and changes the picture, and one SkinRight
        // moves to DogSkin.
        Assert.Contains("pet \"\" (Female) at (0.0, 0.0, 0.0) | skin DogSkin", first);
        Assert.Contains("GenderPicture female", first);

        // The toggle acts only when it turns off: two more clicks flip it once.
        var back = Do("click GenderToggle", "click GenderToggle", "click SkinLeft", "click SkinLeft", "screen");
        Assert.Contains("pet \"\" (Male) at (0.0, 0.0, 0.0) | skin FoxSkin", back);
    }

    [Fact]
    public void M03_SaveAndResume()
    {
        Play("main", "type NameInput Rex", "click GenderToggle", "click SkinRight", "click StartButton",
            "click ShopButton", "click ShopCap", "click ShopCap", "click ShopClose",
            "click AddExp", "click Level2Get", "click LevelsClose", "click AddExp", "click LevelsClose",
            "click LowerHunger", "click HungerButton", "wait 12", "click HungerButton", "click BuyFoodButton",
            "click BuyFish", "quit");
        // The kitty id is read before the restart so the resumed screen can be matched against it.
        var kitty = AllyController.instance.marks[0];

        // The second start reads the same save file, which TestKit keeps for the whole test.
        var screen = Play("main", "click LevelButton", "screen");
        // The missing create menu shows that the pet loaded and was not created again.
        Assert.DoesNotContain("CreateTitle", screen);
        // Money is 30 - 20 (cap) + 50 (level 2 reward) - 10 (fish) = 50, and exp is 1 + 25 + 200 +
        // 200 + 5 = 431.
        Assert.Matches(@"money: 50 \| level: 5 exp: 431\n.*\npet ""Rex"" \(Female\) .*skin DogSkin \| wears CapPrefab\(Clone\)", screen);
        Assert.Matches(@"Hunger 1\d\d/200 Normal.*\nfood: Apple 1, Fish 1, Cake 0 \| items: Cap worn, Crown 60.*\nkitties: Kitty" + kitty + @" \d+/300", screen);
        // The claimed level 2 reward stays claimed after the restart.
        Assert.DoesNotContain("Level2Get", screen);
    }

    [Fact]
    public void M04_NeedsFall()
    {
        var bad = NewPet("wait 105", "screen");
        // By now hunger is in the Bad range: the bar is orange and the bad-mood sound plays.
        Assert.Contains("HungerFill 0.54 orange", bad);
        Assert.Contains("BadMoodSound bad_mood playing vol 0.9", bad);

        var awful = Do("wait 47", "screen");
        // 47 s later hunger is Awful, so the button pulses and the help message opens.
        Assert.Matches(@"HungerButton x[\d.]+ \(pulsing\)", awful);
        Assert.Contains("MessageText: Your pet needs help!", awful);
    }

    [Fact]
    public void M05_Rooms()
    {
        var fading = NewPet("click AddExp", "click AddExp", "click MessageClose", "click HungerButton", "wait 3", "screen");
        // 3 s after the click the screen is still in Main behind the fade. Two AddExp took exp
        // from 1 to 401.
        Assert.Contains("room: Main | day | money: 30 | level: 5 exp: 401 | black screen", fading);

        var entered = Do("wait 1", "screen");
        // A second later the Food room is shown, and its button is locked for a time.
        Assert.Matches(@"room: Food(.|\n)*shows: Kitchen\n(.|\n)*HungerButton \(locked\) x1.2", entered);
        Assert.Matches(@"kitties: Kitty\d [^|]* at ", entered);   // in view in every room

        var menu = Do("wait 8", "click HungerButton", "screen");
        // After 8 s more the button opens the hunger menu.
        Assert.Contains("HungerClose", menu);
    }

    [Fact]
    public void M06_HappinessMenu()
    {
        var paid = NewPet("click LowerHappiness", "click HappinessButton", "click PresentButton", "screen");
        // The present raises money from 30 to 40.
        Assert.Contains("money: 40", paid);
        Assert.Contains("Happiness 190/200", paid);

        // Starting a mission goes through the loading scene and reaches game 2 s later.
        Assert.Contains("scene: loading", Do("click MissionButton", "screen"));
        Assert.Contains("scene: game", Do("wait 2", "screen"));
    }

    [Fact]
    public void M07_Feed()
    {
        var screen = NewPet("click HungerButton", "wait 12", "click LowerHunger", "click HungerButton",
            "drag AppleIcon Pet", "screen");
        // The apple gives 10 exp (1 to 11) and fills hunger to 178, while toilet and sleep fall.
        Assert.Contains("exp: 11", screen);
        Assert.Contains("Hunger 178/200 Perfect, Toilet 186/200 Perfect, Sleep 193/200", screen);
        Assert.Contains("food: Apple 0", screen);
        // With no apples left the icon is inactive, so a second drag is refused.
        Assert.Contains("AppleIcon is not active", Do("drag AppleIcon Pet"));
    }

    [Fact]
    public void M08_BuyFood()
    {
        var screen = NewPet("click HungerButton", "wait 12", "click HungerButton", "click BuyFoodButton",
            "click BuyFish", "click BuyFish", "screen");
        // Two fish at 10 each take money from 30 to 10, and at 5 exp each take exp from 1 to 11.
        Assert.Contains("money: 10 | level: 0 exp: 11", screen);
        Assert.Contains("food: Apple 1, Fish 2, Cake 0", screen);
        Assert.Contains("BuyFish | BuyCake (locked)", screen);
    }

    [Fact]
    public void M09_Toilet()
    {
        var using_ = NewPet("click ToiletButton", "wait 12", "click LowerToilet", "click ToiletButton", "wait 6", "screen");
        // Using the toilet gives 5 exp (1 to 6) and shows the toilet room's visuals.
        Assert.Matches(@"exp: 6\nshows: ToiletRoom, Toilet, ToiletPixels\n", using_);
        Assert.Contains("ToiletSound toilet playing vol 0.9", using_);

        var back = Do("wait 20", "screen");
        Assert.Contains("| at its place | standing", back);
        // After 20 s the pet is back at its place, and the toilet need is near full.
        Assert.InRange(Need(ParamType.Toilet), 180, 200);
    }

    [Fact]
    public void M10_Sleep()
    {
        var asleep = NewPet("click SleepButton", "wait 12", "click LowerSleep", "tap Bed", "wait 4", "screen");
        // Tapping the bed with sleep lowered starts night in the Sleep room.
        Assert.Matches(@"room: Sleep \| night(.|\n)*shows: Bedroom, Bed, SleepZzz\n.*\| asleep", asleep);
        var before = Need(ParamType.Sleep);

        Assert.Contains("sound: snore", Do("wait 10"));
        // While asleep, sleep rises by more than 20 in 10 s.
        Assert.True(Need(ParamType.Sleep) > before + 20);

        // A second tap on the bed wakes the pet and brings back the day.
        Assert.Contains("room: Sleep | day", Do("tap Bed", "wait 2", "screen"));
        // Awake, hunger falls at its own pace only: the sleep's extra loss has stopped.
        var hunger = Need(ParamType.Hunger);
        Do("wait 30");
        // Over 30 s awake, hunger falls by 29 to 31, about one point a second.
        Assert.InRange(Need(ParamType.Hunger), hunger - 31, hunger - 29);
    }

    [Fact]
    public void M11_Wash()
    {
        var washing = NewPet("click CleannessButton", "wait 12", "click LowerCleanness", "click WashButton",
            "hold Sponge 11 PetBody", "screen");
        // Holding the sponge for 11 s on the body completes the first stage.
        Assert.Contains("washing, stage 1", washing);

        var done = Do("hold Shower 11", "screen");
        // The shower finishes the wash: 10 exp (1 to 11), cleanness back near 200, and the button
        // reset.
        Assert.Contains("exp: 11", done);
        Assert.Matches(@"Cleanness 19\d/200", done);
        Assert.Contains("WashButton wash_start", done);
        // The stage's interactive object is hidden once the wash ends.
        Assert.False(MainController.instance.courtshipController.stages[0].info.intractableObject.activeSelf);
    }

    [Fact]
    public void M12_Shop()
    {
        var bought = NewPet("click ShopButton", "click ShopCap", "screen");
        // The cap costs 20 (30 to 10) and gives 25 exp, and 26 exp is level 1 of the 20-exp
        // threshold.
        Assert.Contains("money: 10 | level: 1 exp: 26", bought);
        Assert.Contains("items: Cap bought", bought);

        // A second click on a bought item wears it instead of buying it.
        var worn = Do("click ShopCap", "screen");
        Assert.Contains("wears CapPrefab(Clone)", worn);
        Assert.Contains("items: Cap worn", worn);
    }

    [Fact]
    public void M13_Levels()
    {
        Assert.Contains("LevelText: 1", NewPet("click ShopButton", "click ShopCap", "click ShopClose", "screen"));

        var claimed = Do("click AddExp", "click AddExp", "click LevelButton", "click Level2Get", "screen");
        // 26 + 400 gives 426, level 5, and the level 2 reward of 50 takes money from 10 to 60.
        Assert.Contains("money: 60 | level: 5 exp: 426", claimed);
        // The bar is measured from the reached threshold: (426 - 400) / 200 ≈ 0.13.
        Assert.Contains("ExpFill 0.13", claimed);
        // The claimed reward's button is hidden.
        Assert.Contains("Level2Get is not active", Do("click Level2Get"));
    }

    [Fact]
    public void M14_Kitties()
    {
        // Level 5 reached in the kitchen: the kitty joins there and is saved.
        var joined = NewPet("click HungerButton", "wait 12", "click AddExp", "click AddExp", "screen");
        // \2 is the kitty digit, because the first group is the (.|\n) run.
        Assert.Matches(@"room: Food(.|\n)*kitties: Kitty(\d) 300/300 Perfect(.|\n)*AllyButton0 kitty\2", joined);
        var kitty = Regex.Match(joined, @"kitties: Kitty(\d)").Groups[1].Value;
        // Joining is saved under ally<id>isActive.
        Assert.Equal(1, PlayerPrefs.GetInt("ally" + kitty + "isActive"));

        Do("click AllyButton0");
        Assert.Equal(kitty, PlayerData.instance.indexOfAlly.ToString());
        // Over 20 s the kitty falls from 300 to 280, and NoAllyButton resets indexOfAlly to 777.
        Assert.Contains("Kitty" + kitty + " 280/300", Do("click NoAllyButton", "wait 20", "screen"));
        Assert.Equal(777, PlayerData.instance.indexOfAlly);
    }

    [Fact]
    public void M15_TapZone()
    {
        var flying = NewPet("click TapZone", "click TapZone", "click TapZone", "screen");
        Assert.Contains("Coin coin", flying);
        // The coin from the three taps adds 1 money a second later.
        Assert.Contains("money: 31", Do("wait 1", "screen"));
        Assert.Contains("trigger salto", Do("swipe", "screen"));
    }

    [Fact]
    public void M16_AwayTime()
    {
        NewPet("click LowerCleanness");
        // Losing focus with a need lowered schedules the help notification.
        Assert.Contains("Your pet needs help!", Do("focus off"));

        // Moving the saved time back 100 s makes the next focus count 100 s away.
        PlayerData.SetDateTime("dateTime", PlayerData.GetDateTime("dateTime", DateTime.MinValue).AddSeconds(-100));
        Do("focus on");
        // Hunger falls from 200 to about 100 at one a second, while cleanness stays at its lowered
        // 150.
        Assert.InRange(Need(ParamType.Hunger), 99, 100);
        Assert.Equal(150, Need(ParamType.Cleanness));
    }

    [Fact]
    public void M17_DebugPanel()
    {
        var screen = NewPet("click AddGold", "click AddExp", "click LevelsClose", "click LowerHunger", "screen");
        // AddGold gives 1000 (30 to 1030), and AddExp's 200 makes 201, which is level 4.
        Assert.Contains("money: 1030 | level: 4 exp: 201", screen);
        Assert.Contains("Hunger 150/200", screen);
        Assert.Contains("Hunger 200/200", Do("click RefillHunger", "screen"));

        Do("click ClearData");
        // ClearData removes the saved keys.
        Assert.False(PlayerPrefs.HasKey("money"));
    }

    [Fact]
    public void M18_Tutorial()
    {
        NewPet("quit");
        // The restart forces tutorialShow off before main runs, so the tutorial plays for an
        // existing pet.
        Host.Start("main", () => PlayerData.instance.tutorialShow = false);
        Assert.Matches(@"Hunger 100/200(.|\n)*Tutorial0Text", Do("screen"));

        // The toilet step leads on by itself once the pet is back at its place.
        var sleepStep = Do("click TutorialNext0", "wait 1", "click ToiletButton", "wait 20", "screen");
        // The toilet's 5 exp makes 6, and the tutorial moves on to its sleep step.
        Assert.Matches(@"room: Sleep \| night \| money: 30 \| level: 0 exp: 6(.|\n)*Sleep 100/200(.|\n)*Tutorial2Text", sleepStep);

        var game = Do("tap Bed", "wait 10", "screen");
        Assert.DoesNotContain("Tutorial", game);
        // Finishing the tutorial saves its flag as 1.
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialShow"));
    }

    [Fact]
    public void M19_Sound()
    {
        var menu = NewPet("screen");
        Assert.Contains("Music menuMusic playing vol 0.4", menu);
        // One click prints the tap sound twice.
        Assert.Equal(2, Regex.Matches(Do("click LowerHunger"), "sound: tap").Count);

        var bad = Do("click LowerHunger", "click LowerHunger", "screen");
        Assert.Contains("BadMoodSound bad_mood playing vol 0.9", bad);

        // Entering the mission swaps the menu music for the in-game music at 0.3.
        Assert.Contains("Music ingame playing vol 0.3", Do("click HappinessButton", "click MissionButton", "wait 2", "screen"));
    }
}
