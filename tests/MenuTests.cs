/*
 * Starts the game from the menu and taps buttons by name, checking what each one opens, closes,
 * saves or sends to the Java layer. PlayerPrefs set before StartGame act as saved progress: lock,
 * levels, stars, gold and sign-in state. Reloading Main through the Loading scene with
 * Globe.nextSceneName checks that what a scene saved is read back. JavaLayer.PaySucceeds decides
 * whether a purchase is answered as paid, and Called reports whether a call reached the Java
 * layer.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The menu scenes of the example, tapped as a finger would.
public class MenuTests : World
{
    [Fact]
    public void MainMenuSlidesInOpensThePickerAndSettingsAndExits()
    {
        // The main menu's side buttons start off screen, the settings button at -850 and exit at
        // 850.
        StartGame();
        Assert.Equal(-850, Find<RectTransform>("MainSetting").anchoredPosition.x);
        Assert.Equal(850, Find<RectTransform>("MainExit").anchoredPosition.x);
        Assert.Equal(-85.5f, Find<RectTransform>("MainUp").anchoredPosition.y);
        Assert.Equal(47f, Find<RectTransform>("MainDown").anchoredPosition.y);

        // Settings open and close over the menu, Start swaps Main for the stage picker, and Exit
        // sends the exit call and quits the application by the next frame.
        Tap("MainSetting");
        Assert.NotNull(Find("Setting"));
        Tap("SettingClose");
        Tap("Start");
        Assert.Null(Find("Main"));
        Assert.NotNull(Find("SelectPlan"));
        Tap("PlanBack");
        Tap("MainExit");
        Frame();
        Assert.True(Called("u3dToJava_exit"));
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void StagePickerGatesStagesByLockAndHonorByTheHour()
    {
        StartGame();
        Tap("Start");
        Frame();
        // With no saved Lock, stage one is open and stage two is not. Honor is open for hours 19
        // to 21 inclusive, so it is open at 21:30 and closed at 22:05.
        Assert.True(Find<Button>("StageOne").interactable);
        Assert.False(Find<Button>("StageTwo").interactable);
        int hour = DateTime.Now.Hour;
        Assert.Equal(hour >= 19 && hour <= 21, Find<Button>("Honor").interactable);

        Tap("StageOne");
        Assert.NotNull(Find("Level"));
        Assert.Null(Find("SelectPlan"));
        Tap("LevelBack");
        // Teach reaches the Loading scene within half a second and names TeachingLevel as the
        // scene to follow.
        Tap("Teach");
        Wait(0.5f);
        Assert.Equal("Loading", ActiveScene);
        Assert.Equal("TeachingLevel", Globe.nextSceneName);
    }

    [Fact]
    public void LockTwoOpensBothStagesAndLevelFourSetsIt()
    {
        // A player level of 4 makes the menu raise Lock to 2 at start, which opens stage two.
        PlayerPrefs.SetInt("PlayerLevel", 4);
        StartGame();
        Assert.Equal(2, PlayerPrefs.GetInt("Lock"));
        Tap("Start");
        Assert.True(Find<Button>("StageTwo").interactable);
    }

    [Fact]
    public void LevelPageShowsSavedStarsPagesAndLoadsALevel()
    {
        // Stars are read per level from LevelStarN: level 2's saved 3 shows Star3, and level 3,
        // with nothing saved, shows Star0. Stage one lists levels up to 10 and stage two starts at
        // 11.
        PlayerPrefs.SetInt("Lock", 2);
        PlayerPrefs.SetInt("LevelStar2", 3);
        StartGame();
        Tap("Start");
        Tap("StageOne");
        Frame();
        Assert.Equal("Star3", Find<Image>("Stars2").sprite.name);
        Assert.Equal("Star0", Find<Image>("Stars3").sprite.name);
        Assert.NotNull(Find("LevelBtn10"));
        Assert.Null(Find("LevelBtn11"));

        Tap("LevelBack");
        Tap("StageTwo");
        Assert.Null(Find("LevelBtn10"));
        Assert.NotNull(Find("LevelBtn11"));
        Assert.NotNull(Find("LevelBtn20"));
        // Tapping a level fills LevelNature with its thresholds and sends the Java message 100 at
        // once; a frame later the Loading scene is active with Level02 next.
        Tap("LevelBtn14");
        LevelNature nature = Find<LevelNature>("Nature");
        Assert.Equal(new[] { 1750f, 2250f, 3350f }, new[] { nature._oneScore, nature._twoScore, nature._threeScore });
        Assert.True(Called("u3dToJava_msg", "100"));
        Frame();
        Assert.Equal("Loading", ActiveScene);
        Assert.Equal("Level02", Globe.nextSceneName);
    }

    [Fact]
    public void StoreGrantsAPackOnlyWhenPaid()
    {
        // Without a successful payment the first pack adds nothing; once payment succeeds, it adds
        // 600 coins.
        StartGame();
        Tap("Start");
        Tap("StoreBtn");
        Tap("Buy1");
        Frame();
        Assert.True(Called("u3dToJava_msg", "1"));
        Assert.Equal("0", TextOf("GoldText"));

        JavaLayer.PaySucceeds = true;
        Tap("Buy1");
        Frame();
        Assert.Equal("600", TextOf("GoldText"));
        Tap("StoreBack");
        Assert.NotNull(Find("SelectPlan"));
    }

    [Fact]
    public void EquipmentBuysUsesUpgradesAndKeepsItsValues()
    {
        // With 2000 coins, scope 1 costs 500 and its buy button goes: 2000 − 500 = 1500. The first
        // time upgrade costs 150, leaving 1350, and lifts the next price to between 200 and 229.
        PlayerPrefs.SetFloat("Gold", 2000);
        StartGame();
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        Tap("Scope1Buy");
        Assert.Equal("1500", TextOf("GoldText"));
        Assert.Null(Find("Scope1Buy"));
        Tap("Scope1Use");
        Assert.Equal("InUse", Find<Image>("Scope1Use").sprite.name);
        Assert.Equal("NotInUse", Find<Image>("Scope0Use").sprite.name);
        Assert.Equal("Scope1", Find<Image>("UseImage").sprite.name);
        Assert.Equal("Lv.0", TextOf("TimeLv"));

        Tap("TimeUp");
        Assert.Equal("1350", TextOf("GoldText"));
        Assert.Equal("Lv.1", TextOf("TimeLv"));
        Assert.InRange(float.Parse(TextOf("TimePrice")), 200, 229);
        Tap("WindUp");
        Assert.Equal("Lv.1", TextOf("WindLv"));

        // Back from a level: the menu scene loads again and reads what was saved on destroy.
        Globe.nextSceneName = "Main";
        Load("Loading");
        Wait(2);
        // The wind upgrade was saved as 0.8. Both levels and the in-use scope, whose use button is
        // now disabled, come back after the reload.
        Assert.Equal(0.8f, PlayerPrefs.GetFloat("NowWithStandWind"), 3);
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        Assert.Equal("Lv.1", TextOf("TimeLv"));
        Assert.Equal("Lv.1", TextOf("WindLv"));
        Assert.False(Find<Button>("Scope1Use").interactable);

        // Quitting destroys every object, as Unity does; the next start reads what they saved.
        Tap("WindUp");
        Tap("EquipBack");
        Tap("PlanBack");
        Tap("MainExit");
        Frame();
        // Reset and Register start the host over before the second start, as a fresh launch would.
        EngineHost.Reset();
        Scenes.Register();
        StartGame();
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        // The second wind upgrade was saved on quitting, so it reads Lv.2, and scope 1 is still in
        // use.
        Assert.Equal("Lv.2", TextOf("WindLv"));
        Assert.Equal("Scope1", Find<Image>("UseImage").sprite.name);
    }

    [Fact]
    public void BoughtScopeZeroIsNotPaidForAgain()
    {
        // Main is rebuilt with scope 0 priced at 50; EquipBuy0 = 1 marks it bought, so opening the
        // panel leaves the 100 coins untouched.
        EngineHost.RegisterScene("Main", () =>
        {
            Scenes.BuildMain();
            Find<EquipProperty>("Scope0")._price = 50;
        });
        PlayerPrefs.SetFloat("Gold", 100);
        PlayerPrefs.SetInt("EquipBuy0", 1);
        StartGame();
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        Assert.Equal("100", TextOf("GoldText"));
    }

    [Fact]
    public void FreeScopeOneKeepsItsUpgradesWhenThePanelOpensAgain()
    {
        // Day2 makes scope 1 free. Two time upgrades, one before and one after reopening the
        // panel, give Lv.2, so reopening does not reset the first.
        PlayerPrefs.SetInt("Day2", 0);
        PlayerPrefs.SetFloat("TimeLevel1", 0);
        PlayerPrefs.SetFloat("Gold", 1000);
        StartGame();
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        Tap("Scope1Use");
        Tap("TimeUp");
        Tap("EquipBack");
        Tap("EquipBtn");
        Tap("TimeUp");
        Assert.Equal("Lv.2", TextOf("TimeLv"));
    }

    [Fact]
    public void UpgradeWithNoScopeInUseOrTooFewCoinsChangesNothing()
    {
        StartGame();
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        // With no scope in use, the upgrade buttons log no error and open no tip. With scope 0 in
        // use and too few coins, the upgrade priced at 100 opens the tip and leaves level and
        // price as they were.
        Assert.DoesNotContain("[Error]", Logged(() =>
        {
            Tap("TimeUp");
            Tap("WindUp");
        }));
        Assert.Null(Find("Tip"));
        Tap("Scope0Use");
        Assert.Equal("100", TextOf("TimePrice"));
        Tap("TimeUp");
        Assert.NotNull(Find("Tip"));
        Assert.Equal("Lv.0", TextOf("TimeLv"));
        Assert.Equal("100", TextOf("TimePrice"));
    }

    [Fact]
    public void SettingsSwitchSoundAndQuality()
    {
        // Turning sound off sets the listener volume to 0 and switches the button's sprite; the
        // quality buttons pick levels 0, 2 and 5.
        StartGame();
        Tap("MainSetting");
        Tap("SoundClose");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("SoundCloseOn", Find<Image>("SoundClose").sprite.name);
        Tap("SoundOpen");
        Assert.Equal(1, AudioListener.volume);
        Tap("Low");
        Assert.Equal(0, QualitySettings.GetQualityLevel());
        Tap("Medium");
        Assert.Equal(2, QualitySettings.GetQualityLevel());
        Assert.Equal("MediumOn", Find<Image>("Medium").sprite.name);
        Tap("High");
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Tap("SettingClose");
        Assert.Null(Find("Setting"));
    }

    [Fact]
    public void SettingsAndTipOpenAfterTheMenuSceneLoadsAgain()
    {
        StartGame();
        // After Main loads again through Loading, the settings button and the tip request still
        // work on the new scene's objects.
        Globe.nextSceneName = "Main";
        Load("Loading");
        Wait(2);
        Tap("MainSetting");
        Assert.NotNull(Find("Setting"));
        EventCenter.Broadcast(M_EventType.TipOpen);
        Assert.NotNull(Find("Tip"));
    }

    [Fact]
    public void TipOpensOnRequestAndClosesOnTap()
    {
        // A tip request opens the tip, and tapping the tip removes its panel.
        StartGame();
        Assert.Null(Find("Tip"));
        EventCenter.Broadcast(M_EventType.TipOpen);
        Tap("Tip");
        Assert.Null(Find("TipPanel"));
    }

    [Fact]
    public void CoinsShowAddPayAndTakeTheDebugKeys()
    {
        PlayerPrefs.SetFloat("Gold", 100);
        StartGame();
        Assert.Equal("100", TextOf("GoldText"));
        EventCenter.Broadcast(M_EventType.AddGold, 50);
        Assert.Equal("150", TextOf("GoldText"));
        EngineHost.Press(KeyCode.Q);
        Frame();
        Assert.Equal("138", TextOf("GoldText"));
        EngineHost.Press(KeyCode.I);
        Frame();
        Assert.Equal("638", TextOf("GoldText"));
        Assert.False(Find<GoldData>("Gold").Reduce(1000));
        Assert.NotNull(Find("Tip"));
        Assert.Equal(638, PlayerPrefs.GetFloat("Gold"));
    }

    [Fact]
    public void ExperienceLevelsUpOnceACallAndCarriesTheRest()
    {
        // 450 experience lifts level 1 to 2 and leaves 50 of the 500 that level 2 needs, so level
        // 1 needed 400. Adding 1200 gives 1250, which earns one level up for 500, and the
        // remaining 750 carries over although it exceeds level 3's 600.
        StartGame();
        EventCenter.Broadcast(M_EventType.AddExp, 450);
        Assert.Equal("2", TextOf("LevelText"));
        Assert.Equal("50/500", TextOf("ExpText"));
        EventCenter.Broadcast(M_EventType.AddExp, 1200);
        Assert.Equal("3", TextOf("LevelText"));
        Assert.Equal("750/600", TextOf("ExpText"));
        Assert.Equal(3, PlayerPrefs.GetInt("PlayerLevel"));
        Assert.Equal(750, PlayerPrefs.GetInt("NowExp"));
    }

    [Fact]
    public void SignInGivesTheDaysRewardLocksForTodayAndCloses()
    {
        // Signing in on day one gives 30 coins, marks day 1 and disables the button. The dialog
        // closes within 1.1 s and does not open again when Main reloads on the same day.
        StartGame();
        Tap("Sign");
        Assert.Equal("30", TextOf("GoldText"));
        Assert.NotNull(Find("SignedDay1"));
        Assert.False(Find<Button>("Sign").enabled);
        Wait(1.1f);
        Assert.Null(Find("LoginDay"));

        Globe.nextSceneName = "Main";
        Load("Loading");
        Wait(2);
        Assert.Null(Find("LoginDay"));
    }

    // Day two of the same week gives "Day2", which makes scope 1 free; a Monday starts a new week.
    [Fact]
    public void SignInDayTwoGivesScopeOneUnlessANewWeekBegan()
    {
        PlayerPrefs.SetInt("SignNum", 1);
        PlayerPrefs.SetString("SignData", DateTime.Today.AddDays(-1).ToString());
        StartGame();
        Tap("Sign");
        bool newWeek = DateTime.Today.DayOfWeek == DayOfWeek.Monday;
        Assert.Equal(newWeek ? 1 : 2, PlayerPrefs.GetInt("SignNum"));
        Assert.Equal(!newWeek, PlayerPrefs.HasKey("Day2"));
        // Day two's reward is the free scope, not coins, so the count is 0; on a Monday the week
        // restarts and day one's 30 coins are given instead.
        Assert.Equal(newWeek ? "30" : "0", TextOf("GoldText"));
        Tap("Start");
        Tap("EquipBtn");
        Frame();
        Assert.Equal(!newWeek, Find("Scope1Use") != null);
    }

    [Theory]
    [InlineData(7, true)]
    [InlineData(3, false)]
    public void SignInWeekResetsAfterDaySevenOrInANewWeek(int signed, bool sameWeek)
    {
        // Another day of this week (tomorrow on a Monday), or the same day last week.
        DateTime day = DateTime.Today.AddDays(!sameWeek ? -7 : DateTime.Today.DayOfWeek == DayOfWeek.Monday ? 1 : -1);
        // In both cases the count starts over: no day is marked before the tap, and the tap gives
        // day one with its 30 coins.
        PlayerPrefs.SetInt("SignNum", signed);
        PlayerPrefs.SetString("SignData", day.ToString());
        StartGame();
        Assert.Null(Find("SignedDay1"));
        Tap("Sign");
        Assert.Equal(1, PlayerPrefs.GetInt("SignNum"));
        Assert.Equal("30", TextOf("GoldText"));
    }

    [Fact]
    public void LoadingScreensClimbToAHundredThenActivate()
    {
        // The first scene's bar climbs to 100 within 2.5 s, yet that scene stays active. Loading
        // toward Main then shows 30% at 0.5 s and switches to Main by 1.7 s.
        Load(Scenes.First);
        Find("GalveLia").name = "Unanswered";
        Wait(2.5f);
        Assert.Equal(Scenes.First, ActiveScene);
        Assert.Equal(100, Find<Slider>("LoadSlider").value);

        Globe.nextSceneName = "Main";
        Load("Loading");
        Wait(0.5f);
        Assert.Equal("30%", TextOf("LoadingText"));
        Assert.Equal(0.3f, Find<Image>("LoadingBar").fillAmount, 3);
        Wait(1.2f);
        Assert.Equal("Main", ActiveScene);
    }
}
