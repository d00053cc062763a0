/*
 * Drives level one and a few small scenes through World's helpers. PlayLevelOne or Load builds a
 * scene, and the test writes score, bullets or star counts straight into the components. Wait and
 * Frame then advance simulated time before texts, positions and PlayerPrefs are read. The result
 * panel is judged by its localScale, zero while closed and one once open. The reward checks read
 * Gold and NowExp from PlayerPrefs and assert ranges rather than single values.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// A level's objects, reached from the menu as the game reaches them. The tests play
// only what this project does not hold: the gun's hits and a finger on the joystick.
public class LevelTests : World
{
    /// <summary>
    /// The result panel's NextLevel, looked up by object name on every read, so after a reload it
    /// gives the new scene's component.
    /// </summary>
    static NextLevel Result
    {
        get { return Find<NextLevel>("CloseAnAccount"); }
    }

    [Fact]
    public void LevelSetUpPlacesStarsPlayerAndNextLevelNumber()
    {
        PlayLevelOne();
        TargetScore target = GameObject.Find("TargetScore").transform.GetChild(0).GetComponent<TargetScore>();
        // The thresholds place the stars along a width of 300: 800 / 2500 × 300 = 96 and 1200 /
        // 2500 × 300 = 144, with the third at the end.
        Assert.Equal(new[] { 800f, 1200f, 2500f }, new[] { target._oneScore, target._twoScore, target._threeScore });
        Assert.Equal(96, target._starOne.rectTransform.anchoredPosition.x, 3);
        Assert.Equal(144, target._starTwo.rectTransform.anchoredPosition.x, 3);
        Assert.Equal(300, target._starThree.rectTransform.anchoredPosition.x, 3);
        Assert.Equal(new Vector3(5, 0, 7), Find("Player").transform.position);
        // Level one names 2 as the next level, and the target text shows the first threshold not
        // yet reached, followed by a slash.
        Assert.Equal(2, Result._levelNum);
        Assert.Equal("800/", TextOf("Target"));
    }

    [Fact]
    public void ScoreFillsTheBarLightsStarsAndOpensTheResult()
    {
        PlayLevelOne();
        Score score = Find<Score>("Score");
        // 900 passes the first threshold of 800, so after one frame the target moves on to 1200.
        score._toNumber = 900;
        Frame();
        Assert.Equal("1200/", TextOf("Target"));
        // 1250 fills the bar to 1250 / 2500 = 0.5 within about a second, yet with the third
        // threshold unmet the result stays closed.
        score._toNumber = 1250;
        Wait(1.1f);
        Assert.Equal(0.5f, Find<Image>("Bar").fillAmount, 3);
        Assert.Equal("2500/", TextOf("Target"));
        Assert.Equal(Vector3.zero, Result.transform.localScale);

        // Reaching 2500 opens the result after a delay: still closed at 1.9 s, open by 2.1 s, with
        // three stars.
        score._toNumber = 2500;
        Wait(1.9f);
        Assert.Equal(Vector3.zero, Result.transform.localScale);
        Wait(0.2f);
        Assert.Equal(Vector3.one, Result.transform.localScale);
        Assert.Equal(3, Result._starNum);
    }

    [Fact]
    public void BulletsCountDownAndTheLastEndsTheLevel()
    {
        PlayLevelOne();
        // A score of 900 earns one star. The bullet text starts at 10 and ReNum takes the given
        // count off it, so 4 leaves 6 and 6 more leaves none.
        Find<Score>("Score")._toNumber = 900;
        SurplusNum bullets = Find<SurplusNum>("Bullets");
        Assert.Equal("剩余子弹数:10", TextOf("Bullets"));
        bullets.ReNum(4);
        Assert.Equal("剩余子弹数:6", TextOf("Bullets"));
        bullets.ReNum(6);
        // The last bullet removes the joystick at once, while the result opens between 4.9 and 5.1
        // s later.
        Assert.Null(Find("New Joystick"));
        Wait(4.9f);
        Assert.Equal(Vector3.zero, Result.transform.localScale);
        Wait(0.2f);
        Assert.Equal(Vector3.one, Result.transform.localScale);
        Assert.Equal(1, Result._starNum);
    }

    [Fact]
    public void ThirdStarAndLastBulletOpenTheResultOnce()
    {
        PlayLevelOne();
        // The tests above show that the third star and the last bullet can each open the result;
        // three plays on Voice after 6.5 s is the count the test expects from a single opening.
        Find<Score>("Score")._toNumber = 2500;
        Frame();
        Find<SurplusNum>("Bullets").ReNum(10);
        Wait(6.5f);
        Assert.Equal(3, Find<AudioSource>("Voice").played.Count);
    }

    [Fact]
    public void ResultShowsStarsAddsTheRewardOnceAndSavesTheBest()
    {
        PlayLevelOne();
        // 1300 passes 800 and 1200, so two stars: the gold and experience ranges are the two-star
        // row of RewardFollowsTheStarCount, and LevelStar1 ends as 2.
        Find<Score>("Score")._toNumber = 1300;
        Find<SurplusNum>("Bullets").ReNum(10);
        Wait(5.5f);
        Assert.NotNull(Find("ResultStar1"));
        Assert.Null(Find("ResultStar2"));
        float gold = PlayerPrefs.GetFloat("Gold");
        int exp = PlayerPrefs.GetInt("NowExp");
        Assert.InRange(gold, 70, 84);
        Assert.InRange(exp, 30, 49);
        // Five more seconds leave the saved gold unchanged, so the reward is added once, and the
        // two labels show the amounts that were added.
        Wait(5);
        Assert.Equal(gold, PlayerPrefs.GetFloat("Gold"));
        Assert.Equal("+" + gold, TextOf("AddGold"));
        Assert.Equal("+" + exp, TextOf("AddExp"));
        Assert.Equal(Vector3.one, Find("ResultStar1").transform.localScale);

        // Next records Level02 in Globe.nextSceneName; Menu reaches Main within two seconds, and
        // the best star count is saved by then.
        Tap("Next");
        Assert.Equal("Level02", Globe.nextSceneName);
        Tap("Menu");
        Wait(2);
        Assert.Equal("Main", ActiveScene);
        Assert.Equal(2, PlayerPrefs.GetInt("LevelStar1"));
    }

    [Fact]
    public void BestStarsAreKept()
    {
        // A saved best of 3 survives a run in which no score is set, so a lower result does not
        // overwrite it.
        PlayerPrefs.SetInt("LevelStar1", 3);
        PlayLevelOne();
        Find<SurplusNum>("Bullets").ReNum(10);
        Wait(5.5f);
        Tap("Menu");
        Wait(2);
        Assert.Equal(3, PlayerPrefs.GetInt("LevelStar1"));
    }

    [Theory]
    [InlineData(0, 1, 11, 0, 9)]
    [InlineData(1, 20, 49, 12, 39)]
    [InlineData(2, 70, 84, 30, 49)]
    [InlineData(3, 90, 109, 45, 69)]
    public void RewardFollowsTheStarCount(int stars, int goldMin, int goldMax, int expMin, int expMax)
    {
        // Each row sets the star count directly and calls Add once; the gold ranges for 0, 1, 2
        // and 3 stars do not overlap, e.g. 2 stars give 70 to 84 gold and 30 to 49 experience.
        Load("Level01", BuildLevel);
        Frame();
        Result._starNum = stars;
        Result.Add();
        Assert.InRange(PlayerPrefs.GetFloat("Gold"), goldMin, goldMax);
        Assert.InRange(PlayerPrefs.GetInt("NowExp"), expMin, expMax);
    }

    [Fact]
    public void HitBannersSlideInWithWordsAndSoundAndSplitThePoints()
    {
        // Three banners, each holding a tip text and a points text, are built under the HitAHint
        // object, with an AudioSource and a clip for it to play.
        Load("Hud", () =>
        {
            HitAHint hint = Scenes.Make<HitAHint>("HitAHint", null);
            hint._audio = hint.gameObject.AddComponent<AudioSource>();
            hint.m_Audio = new AudioClip();
            hint._tips = new Text[3];
            hint._getScore = new Text[3];
            for (int i = 0; i < 3; i++)
            {
                Transform banner = Scenes.Image("Banner" + i, hint.transform).transform;
                hint._tips[i] = Scenes.Text("Tip" + i, banner);
                hint._getScore[i] = Scenes.Text("Points" + i, banner);
            }
        });
        Frame();
        HitAHint hitAHint = Find<HitAHint>("HitAHint");
        // Banners start 800 to the left. A headshot writes its words into the second tip and plays
        // one sound at once, a second by 1 s and a third by 2.1 s, while the first banner slides
        // in to between 0 and 100.
        Assert.Equal(-800, Find<RectTransform>("Banner0").anchoredPosition.x);
        hitAHint.Headshot();
        Assert.Equal("命中头部！", TextOf("Tip1"));
        Assert.Single(hitAHint._audio.played);
        Wait(1);
        Assert.InRange(Find<RectTransform>("Banner0").anchoredPosition.x, -799, -1);
        Assert.Equal(2, hitAHint._audio.played.Count);
        Wait(1.1f);
        Assert.Equal(3, hitAHint._audio.played.Count);
        Assert.InRange(Find<RectTransform>("Banner0").anchoredPosition.x, 0, 100);
        // A body hit writes into the third tip. A score of 100 is then split over the three points
        // texts, each a plus sign and a number, and their sum is 100.
        hitAHint.HitTheBody();
        Assert.Equal("基础加分", TextOf("Tip2"));

        EventCenter.Broadcast(M_EventType.Score, 100);
        int sum = 0;
        for (int i = 0; i < 3; i++)
        {
            sum += int.Parse(TextOf("Points" + i).TrimStart('+'));
        }
        Assert.Equal(100, sum);
        // The first hit's banners are stopped: they don't fade the second hit's.
        Wait(1.6f);
        Assert.Equal(1, Find<Text>("Tip0").color.a);
    }

    [Fact]
    public void PlayingHudFindsTheLevelsTextsAndAddsCoinsAndExperience()
    {
        PlayLevelOne();
        // The HUD starts at 0 gold; PlayingLevel with 450 experience shows level 2 with 50 of 500,
        // the same split that AddExp gives in the menu.
        Assert.Equal("0", TextOf("HudGold"));
        EventCenter.Broadcast(M_EventType.PlayingGold, 40);
        Assert.Equal("40", TextOf("HudGold"));
        EventCenter.Broadcast(M_EventType.PlayingLevel, 450);
        Assert.Equal("2", TextOf("HudLevel"));
        Assert.Equal("50/500", TextOf("HudExp"));
        // The level's GoldData takes the same debug keys after the HUD does.
        EngineHost.Press(KeyCode.Q);
        Frame();
        Assert.Equal("28", TextOf("HudGold"));
        EngineHost.Press(KeyCode.I);
        Frame();
        Assert.Equal("516", TextOf("HudGold"));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<PlayingGold>());
    }

    [Fact]
    public void MagnifyButtonsSetTheZoomAndTheJoystickAimsAndCloses()
    {
        PlayLevelOne();
        // Zoom2 sets magnify to 2 and disables its own button while Zoom1 stays enabled; Zoom3
        // enables Zoom2 again.
        Tap("Zoom2");
        GunHanddle gun = Find<GunHanddle>("Player");
        Assert.Equal(2, gun.magnify);
        Assert.False(Find<Button>("Zoom2").interactable);
        Assert.True(Find<Button>("Zoom1").interactable);
        Tap("Zoom3");
        Assert.True(Find<Button>("Zoom2").interactable);

        // After Zoom3, moving the joystick sets the zoom to 3 and turns the player; lifting the
        // finger sets the zoom back to 0.
        Find<ETCJoystick>("New Joystick").onMove.Invoke(new Vector2(1, 0));
        Assert.Equal(3, gun.zoom);
        Assert.NotEqual(Vector3.zero, Find("Player").transform.eulerAngles);
        Find<ETCJoystick>("New Joystick").onTouchUp.Invoke();
        Assert.Equal(0, gun.zoom);
    }

    [Fact]
    public void ExperienceEffectRisesFadesAndGoesAndNightReturnsToMain()
    {
        Load("Effect", () =>
        {
            AddExp addExp = Scenes.Make<AddExp>("AddExp", null);
            addExp._etc = Scenes.Make("ExpBar", null);
            Image effect = Scenes.Image("ExpEffect", Scenes.Prefabs(addExp.transform));
            effect.gameObject.AddComponent<addExpFun>();
            Scenes.Text("ExpEffectText", effect.transform);
            addExp._addExp = effect.gameObject;
        });
        Frame();
        // From 21:00 on, the effect scene leaves for Loading with Main as the next scene, so the
        // test checks that and stops.
        if (DateTime.Now.Hour >= 21)
        {
            Assert.Equal("Main", Globe.nextSceneName);
            Assert.Equal("Loading", ActiveScene);
            return;
        }
        // An effect of 25 shows +25. Half a second later its clone has risen to between 201 and
        // 349 and is partly faded, and 1.1 s after the broadcast it is gone while the scene stays.
        EventCenter.Broadcast(M_EventType.AddExpEffect, 25);
        Assert.Equal("+25", TextOf("ExpEffectText"));
        Wait(0.5f);
        RectTransform rise = Find<RectTransform>("ExpEffect(Clone)");
        Assert.InRange(rise.anchoredPosition.y, 201, 349);
        Assert.InRange(Find<Image>("ExpEffect(Clone)").color.a, 0.01f, 0.99f);
        Wait(0.6f);
        Assert.Null(Find("ExpEffect(Clone)"));
        Assert.Equal("Effect", ActiveScene);
    }
}
