/*
 * Exercises the GalveLia bridge, the notice, gift and lottery popups, the ad banner and the SDK's
 * coin functions. Each test loads a scene, calls the bridge or taps its buttons, and checks which
 * calls reached the Java layer through Called or JavaLayer.Calls. Answers from Java arrive a frame
 * after the call or through SendMessage on the GalveLia object. JavaLayer.PaySucceeds decides
 * whether billing reports success, and Wait and Frame advance the simulated time that cooldowns
 * and countdowns follow.
 */
using System;
using System.IO;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The gift and billing SDK on the example's first scene, whose Java layer is the
// stand-in; a test plays that layer's other answers through SendMessage.
public class SdkTests : World
{
    /// <summary>
    /// The bridge's object, looked up by name on every read; SendMessage on it plays an answer from
    /// the Java side.
    /// </summary>
    static GameObject Sdk
    {
        get { return Find("GalveLia"); }
    }

    // A download takes real time: frames run until it lands, for two seconds at most.
    static void FramesUntil(Func<bool> done)
    {
        // The loop stops as soon as done is true; if it never is, the test's next assert fails.
        for (int i = 0; i < 400 && !done(); i++)
        {
            Thread.Sleep(5);
            Frame();
        }
    }

    // The first scene, with GalveLia's init answered and the managers started.
    static void StartSdk()
    {
        Load(Scenes.First);
        Wait(0.1f);
    }

    [Fact]
    public void BridgeInitialisesExitsAndTakesTheJavaSettings()
    {
        // The init request goes out on the first frame, and the answer marks the bridge
        // initialised on the second.
        Load(Scenes.First);
        Frame();
        Assert.True(Called("u3dToJava_initQuest"));
        Assert.False(GalveLia.Instance.isInit);
        Frame();
        Assert.True(GalveLia.Instance.isInit);

        // Most settings keep the strings Java sent, but the log switch becomes a bool. setUrl
        // splits on the bar and drops the empty piece, so a.png||b.png gives two entries.
        Sdk.SendMessage("javaToU3d_isShowNotice", "1");
        Sdk.SendMessage("javaToU3d_isShowShop", "1");
        Sdk.SendMessage("javaToU3d_isShowAD", "1");
        Sdk.SendMessage("javaToU3d_isShowLog", "0");
        Sdk.SendMessage("javaToU3d_setUrl", "a.png||b.png");
        Assert.Equal("1", GalveLia.Instance.isShowNotice);
        Assert.Equal("1", GalveLia.Instance.isShowShop);
        Assert.Equal("1", GalveLia.Instance.isShowAD);
        Assert.False(GalveLia.Instance.isShowLog);
        Assert.Equal(new[] { "a.png", "b.png" }, GalveLia.Instance.ImaUrl);

        // With notices off, exit sends the exit call and the application quits by the next frame.
        Sdk.SendMessage("javaToU3d_isShowNotice", "0");
        GalveLia.Instance.u3dToJava_exit(null);
        Frame();
        Assert.True(Called("u3dToJava_exit"));
        Assert.True(EngineHost.QuitCalled);
    }

    [Fact]
    public void BillingAnswersFailOrSuccessMarksBoughtPacksAndReviewBuildsSkipIt()
    {
        // A review build, with isShenHeBao set to 2, counts as initialised without asking Java.
        Load("Review", () => Scenes.Make<GalveLia>("GalveLia", null).isShenHeBao = "2");
        Frame();
        Assert.True(GalveLia.Instance.isInit);
        Assert.False(Called("u3dToJava_initQuest"));

        // A failed payment calls the failure action. With payment succeeding, pack 3 calls success
        // but leaves isBuy false, while pack 2 sets it.
        int paid = 0, failed = 0;
        GalveLia.Instance.u3dToJava_msg("1", () => paid++, () => failed++);
        Frame();
        Assert.Equal(new[] { 0, 1 }, new[] { paid, failed });
        JavaLayer.PaySucceeds = true;
        GalveLia.Instance.u3dToJava_msg("3", () => paid++, () => failed++);
        Frame();
        Assert.Equal(1, paid);
        Assert.False(GalveLia.Instance.isBuy);
        GalveLia.Instance.u3dToJava_msg("2", () => paid++, () => failed++);
        Frame();
        Assert.Equal(2, paid);
        Assert.True(GalveLia.Instance.isBuy);

        JavaLayer.PaySucceeds = false;
        // With isShenHeBao at 1, billing calls success at once, before any frame and without a
        // Java call.
        Sdk.SendMessage("javaToU3d_isShenHeBao", "1");
        int calls = JavaLayer.Calls.Count;
        GalveLia.Instance.u3dToJava_msg("0", () => paid++, () => failed++);
        Assert.Equal(3, paid);
        Assert.Equal(calls, JavaLayer.Calls.Count);
    }

    [Fact]
    public void DeliveredPackGrantsItsCoins()
    {
        // Pack 3 delivered by Java adds 2500 coins.
        StartGame();
        Sdk.SendMessage("javaToU3d_GetGold", "3");
        Assert.Equal("2500", TextOf("GoldText"));
    }

    [Fact]
    public void NoticeShowsAfterInitCoolsDownLeavesACountdownIconAndBills()
    {
        // No notice shows before Java allows it. Once allowed, the first call shows Notice1 and
        // the next is refused while the cooldown runs. Closing leaves an icon counting down from
        // 00:29:59, one second less each second, and tapping it reopens the notice. Buying sends
        // pack 1 and closes it, and 31 s later another notice may show.
        StartSdk();
        Assert.False(JALRITIA_Manager.ShowNotice(0));
        Sdk.SendMessage("javaToU3d_isShowNotice", "1");
        Assert.True(JALRITIA_Manager.ShowNotice(1));
        Assert.NotNull(Find("Notice1(Clone)"));
        Assert.False(JALRITIA_Manager.ShowNotice());
        Frame();
        Assert.NotNull(Find("Notice1Price"));

        Tap("Notice1Close");
        Frame();
        Assert.Null(Find("Notice1(Clone)"));
        Assert.Equal("00:29:59", TextOf("IconCountDown"));
        Wait(1);
        Assert.Equal("00:29:58", TextOf("IconCountDown"));
        Tap("IconNotice(Clone)");
        Frame();
        Assert.Null(Find("IconNotice(Clone)"));
        Assert.NotNull(Find("Notice1(Clone)"));
        Assert.DoesNotContain(true, NoticeManager.Instance.isShowIconNotice);
        Tap("Notice1Buy");
        Wait(0.1f);
        Assert.True(Called("u3dToJava_msg", "1"));
        Assert.Null(Find("Notice1(Clone)"));

        Wait(31);
        Assert.True(JALRITIA_Manager.ShowNotice());
    }

    [Fact]
    public void NoticesStopAtTheDailyLimitThenShowTheDiscountOnceBought()
    {
        // Each of the first TodayCount calls succeeds and the next is refused; after a paid
        // purchase sets isBuy, a further call passes the limit and shows the discount notice.
        StartSdk();
        Sdk.SendMessage("javaToU3d_isShowNotice", "1");
        NoticeManager notices = NoticeManager.Instance;
        for (int i = 0; i < notices.TodayCount; i++)
        {
            Assert.True(notices.ShowNotice(1));
        }
        Assert.False(notices.ShowNotice(1));

        Frame();
        JavaLayer.PaySucceeds = true;
        Tap("Notice1Buy");
        Wait(0.1f);
        Assert.True(GalveLia.Instance.isBuy);
        Assert.True(notices.ShowNotice(1));
        Assert.NotNull(Find("DiscountNotice(Clone)"));
    }

    [Fact]
    public void NoticePopupStepsToTheGiftBillsAndReportsAClose()
    {
        StartSdk();
        // The popup's close button starts hidden. The first tap pages the text, the second hides
        // it and shows the gift with the Get sprite, and the third bills pack 90 and removes the
        // popup.
        Load("Popup", () =>
        {
            JALRITIA_NoticeUI ui = Scenes.Make<JALRITIA_NoticeUI>("NoticeUI", null);
            ui.NoticeStr = new[] { "one", "two", "three" };
            ui.ClickBtnIma = Scenes.Sprites("Next", "Get", "Buy");
            ui.NoticeText = Scenes.Text("NoticeText", ui.transform);
            ui.JiFeiText = Scenes.Text("JiFei", ui.transform);
            ui.hwJiFeiText = Scenes.Text("HwJiFei", ui.transform);
            ui.ClickBtn = Scenes.Button("ClickBtn", ui.transform);
            ui.CloseBtn = Scenes.Button("CloseBtn", ui.transform);
            ui.WBtn = Scenes.Button("WBtn", ui.transform);
            ui.GiftIma = Scenes.Image("GiftIma", ui.transform);
        });
        string first = TextOf("NoticeText");
        Assert.Null(Find("CloseBtn"));
        Tap("ClickBtn");
        Assert.NotEqual(first, TextOf("NoticeText"));
        Tap("ClickBtn");
        Assert.Null(Find("NoticeText"));
        Assert.NotNull(Find("GiftIma"));
        Assert.Equal("Get", Find<Image>("ClickBtn").sprite.name);
        Tap("ClickBtn");
        Frame();
        Assert.True(Called("u3dToJava_msg", "90"));
        Assert.Null(Find("NoticeUI"));

        // On the second load a failure callback is set; closing after two taps calls it once and
        // removes the popup.
        int failed = 0;
        Load("Popup");
        Find<JALRITIA_NoticeUI>("NoticeUI").SetCallBack(null, () => failed++);
        Tap("ClickBtn");
        Tap("ClickBtn");
        Tap("CloseBtn");
        Frame();
        Assert.Equal(1, failed);
        Assert.Null(Find("NoticeUI"));
    }

    [Fact]
    public void LimitedGiftCountsDownShowsHidesBillsAndGoesAtZero()
    {
        StartSdk();
        Load("Gift", () =>
        {
            JALRITIA_LimitTime gift = Scenes.Make<JALRITIA_LimitTime>("LimitTime", null);
            gift.m_ClockText = Scenes.Text("Clock", gift.transform);
            gift.GiftListText = Scenes.Text("GiftList", gift.transform);
            gift.GiftBtn = Scenes.Button("GiftBtn", gift.transform);
            gift.ShowGiftUI = Scenes.Make("GiftUI", gift.transform);
            gift.BuyGiftBtn = Scenes.Button("BuyGift", gift.ShowGiftUI.transform);
            gift.XBtn = Scenes.Button("XBtn", gift.ShowGiftUI.transform);
            gift.WBtn = Scenes.Button("WBtn", gift.ShowGiftUI.transform);
            // A timer of 1 minute 5 seconds shows 00:01:04 after one frame. The gift window opens
            // and closes on its buttons, buying bills pack 90 and keeps the gift, and after 65 s
            // the gift is gone.
            gift.MinuteTimer = 1;
            gift.SecondTimer = 5;
        });
        Frame();
        Assert.Equal("00:01:04", TextOf("Clock"));
        Assert.Null(Find("GiftUI"));
        Tap("GiftBtn");
        Tap("XBtn");
        Assert.Null(Find("GiftUI"));
        Tap("GiftBtn");
        Tap("BuyGift");
        Frame();
        Assert.True(Called("u3dToJava_msg", "90"));
        Assert.NotNull(Find("LimitTime"));
        Wait(65);
        Assert.Null(Find("LimitTime"));
    }

    [Fact]
    public void LotteryFlashesThenShowsTheDrawAndOnlyThenCloses()
    {
        Load("Lottery", () =>
        {
            JALRITIA_Lottery lottery = Scenes.Make<JALRITIA_Lottery>("Lottery", null);
            lottery.LotteryBtn = Scenes.Button("Draw", lottery.transform);
            lottery.ItemIma = Scenes.Image("Item", lottery.transform);
            lottery.ExplainText = Scenes.Text("Explain", lottery.transform);
            lottery.BackBtn = Scenes.Button("Back", lottery.transform);
            lottery.HintUI = Scenes.Make("Hint", lottery.transform);
            lottery.HintBtn = Scenes.Button("Claim", lottery.HintUI.transform);
            lottery.HintText = Scenes.Text("HintText", lottery.HintUI.transform);
            lottery.ItemSprite = Scenes.Sprites("Gun", "Coin", "Scope");
            lottery.ExplainStr = "Draw one";
            lottery.HintStr = "You got";
            // With ChangeAllTime at 2, a second tap still leaves a picture set, Back at 1.5 s
            // leaves the lottery open, and the hint with the drawn item shows by 2.5 s; Claim
            // closes it.
            lottery.ChangeAllTime = 2;
        });
        Frame();
        Assert.Equal("Draw one", TextOf("Explain"));
        Assert.Null(Find("Hint"));
        Tap("Draw");
        Tap("Draw");
        Assert.NotNull(Find<Image>("Item").sprite);
        Wait(1.5f);
        Tap("Back");
        Frame();
        Assert.Null(Find("Hint"));
        Assert.NotNull(Find("Lottery"));
        Wait(1);
        Assert.StartsWith("You got ", TextOf("HintText"));
        // A second draw flashes for the whole time again.
        Tap("Draw");
        Wait(1.5f);
        Tap("Back");
        Frame();
        Assert.NotNull(Find("Lottery"));
        Wait(1);
        Tap("Claim");
        Frame();
        Assert.Null(Find("Lottery"));
    }

    [Fact]
    public void MessagesPopOnTheTopCanvasAndClose()
    {
        StartSdk();
        // A pop is parented to the notice canvas and closes on OK; an empty message shows nothing,
        // and a failed payment of 10 coins opens a pop with the short-of-coins message.
        JALRITIA_Manager.ShowPop("hello");
        Assert.Same(Find("NoticeCanvas").transform, Find("Pop(Clone)").transform.parent);
        Assert.Equal("hello", TextOf("PopText"));
        Frame();
        Tap("PopOk");
        Frame();
        Assert.Null(Find("Pop(Clone)"));

        JALRITIA_Manager.ShowPop("");
        Frame();
        Assert.Null(Find("Pop(Clone)"));
        Assert.False(JALRITIA_DataSave.PayGold(10));
        Assert.Equal("金币不足", TextOf("PopText"));
    }

    [Fact]
    public void SdkCoinsAddPaySetAndTheLabelFollows()
    {
        // AddGold and SetGold return the new total, PayGold subtracts when it can (150 − 100 =
        // 50), and the label shows the total after the next frame.
        Load("Coins", () => Scenes.Text("Coins", null).gameObject.AddComponent<JALRITIA_UpdateGold>());
        Assert.Equal(150, JALRITIA_DataSave.AddGold(150));
        Assert.True(JALRITIA_DataSave.PayGold(100));
        Assert.Equal(50, JALRITIA_DataSave.GetGold());
        Frame();
        Assert.Equal("50", TextOf("Coins"));
        Assert.Equal(7, JALRITIA_DataSave.SetGold(7));
        Frame();
        Assert.Equal("7", TextOf("Coins"));
    }

    [Fact]
    public void AdBannerShowsDownloadedPicturesReportsThemAndHidesWhenOff()
    {
        // Two one-byte pictures are written to a temporary folder and listed with a missing one
        // between them, joined by single bars.
        string folder = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllBytes(Path.Combine(folder, "a.png"), new byte[] { 1 });
        File.WriteAllBytes(Path.Combine(folder, "b.png"), new byte[] { 2 });
        StartSdk();
        GalveLia.Instance.isShowNT = "1";
        Func<string, string> url = name => new Uri(Path.Combine(folder, name)).AbsoluteUri;
        Sdk.SendMessage("javaToU3d_setUrl", url("a.png") + "|" + url("missing.png") + "|" + url("b.png"));
        Action banner = () =>
        {
            GameObject go = Scenes.Make<RawImage>("Banner", null).gameObject;
            go.AddComponent<Button>();
            go.AddComponent<JALRITIA_UrlRIma>();
        };
        Load("Banner", banner);
        RawImage picture = Find<RawImage>("Banner");
        // The first picture loads and is reported shown at index 0. A tap reports the click and
        // moves to index 1, whose fetch fails without a logged error and keeps the first picture.
        // Another tap moves to index 2 and loads b.png.
        FramesUntil(() => picture.texture != null);
        Texture2D first = picture.texture;
        Assert.NotNull(first);
        Assert.True(Called("u3dToJava_showUrl", "0"));
        // A picture that can't be fetched ends with an error: nothing is thrown and the last one stays.
        Assert.DoesNotContain("[Error]", Logged(() =>
        {
            Tap("Banner");
            Thread.Sleep(50);
            Wait(0.1f);
        }));
        Assert.Same(first, picture.texture);
        Assert.True(Called("u3dToJava_clickUrl", "0"));
        Assert.True(Called("u3dToJava_showUrl", "1"));
        Tap("Banner");
        Assert.True(Called("u3dToJava_showUrl", "2"));
        FramesUntil(() => picture.texture != first);
        Assert.NotSame(first, picture.texture);

        // With isShowNT at 0, the banner is gone once its scene loads again.
        GalveLia.Instance.isShowNT = "0";
        Load("Banner");
        Assert.Null(Find("Banner"));
    }

    [Fact]
    public void FirstCopiesStayLaterCopiesGoAndPanelsShowAndHide()
    {
        // Loading the first scene again after the game started keeps the first PopManager and
        // single copies of NoticeManager and GalveLia; after 2.5 s it moves on to Main with one
        // PlayingGold.
        StartGame();
        PopManager pops = PopManager.Instance;
        Load(Scenes.First);
        Frame();
        Assert.Same(pops, Assert.Single(UnityEngine.Object.FindObjectsOfType<PopManager>()));
        Assert.Single(UnityEngine.Object.FindObjectsOfType<NoticeManager>());
        Assert.Single(UnityEngine.Object.FindObjectsOfType<GalveLia>());
        Wait(2.5f);
        Assert.Equal("Main", ActiveScene);
        Assert.Single(UnityEngine.Object.FindObjectsOfType<PlayingGold>());

        Action managers = () =>
        {
            Scenes.Make<JALRITIA_GameManager>("GameManager", null);
            Scenes.Make<JALRITIA_UIManager>("UIManager", null);
        };
        Load("Managers", managers);
        JALRITIA_GameManager first = JALRITIA_GameManager.Instance;
        // A second load of the managers' scene keeps the first GameManager; a Unity object tests
        // false once destroyed, so the check shows it survived.
        Load("Managers");
        Assert.True(first);
        Assert.Same(first, JALRITIA_GameManager.Instance);
        JALRITIA_UIManager ui = Find<JALRITIA_UIManager>("UIManager");
        // HideUI and ShowUI switch the given object's active flag and leave the UI manager in
        // place.
        ui.HideUI(first.gameObject);
        Assert.Same(ui, Find<JALRITIA_UIManager>("UIManager"));
        Assert.False(first.gameObject.activeSelf);
        ui.ShowUI(first.gameObject);
        Assert.True(first.gameObject.activeSelf);
        // Two reads of the singleton give the same GameDate.
        Assert.Same(JALRITIA_Singleton<GameDate>.singleton, JALRITIA_Singleton<GameDate>.singleton);
    }
}
