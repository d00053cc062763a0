/*
 * Builds the menu scenes object by object and registers each builder with EngineHost under its
 * scene name. Each builder creates named GameObjects through the helpers at the end (Make, Image,
 * Text, Button, Sprites) and sets the scripts' public fields to them. BuildLoadGame makes the root
 * managers and a loader aimed at "Main". BuildMain makes the panels, links them to each other and
 * adds button listeners. BuildLoading holds a text and a bar, and templates go under inactive
 * holders from Prefabs.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu scenes, built in code with the names, child order and inspector values that the
/// scripts look up (scene files are engine data). Art is blank placeholder sprites and clips.
/// Level scenes are not built here.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Program.Main loads this name right after Register, so its builder fills the first scene.
    /// </summary>
    public const string First = "LoadGame";

    public static void Register()
    {
        // Each name is paired with its builder, so loading by name needs the exact spelling, such
        // as the "Main" given to the loader in BuildLoadGame.
        EngineHost.RegisterScene(First, BuildLoadGame);
        EngineHost.RegisterScene("Main", BuildMain);
        EngineHost.RegisterScene("Loading", BuildLoading);
    }

    /// <summary>
    /// 首个场景：常驻的 SDK 物体（GalveLia、礼包和弹窗管理），加载 Main
    /// </summary>
    public static void BuildLoadGame()
    {
        Transform canvas = Make<Canvas>("Canvas", null).transform;
        // This must stay a root object named exactly "GalveLia": JavaLayer delivers its answers
        // through GameObject.Find("GalveLia") and SendMessage, and drops them when nothing has
        // that name.
        Make<GalveLia>("GalveLia", null);

        NoticeManager notices = Make<NoticeManager>("NoticeManager", null);
        notices.isDontDestroy = true;
        notices.TodayCount = 3;
        Canvas noticeCanvas = Make<Canvas>("NoticeCanvas", notices.transform);
        // 10 draws this canvas above the "Canvas" made first, whose sortingOrder stays 0.
        noticeCanvas.sortingOrder = 10;
        // The notice canvas itself is kept as pfNoticeCanvas and is not under the inactive holder
        // made next, unlike the templates.
        notices.pfNoticeCanvas = noticeCanvas.gameObject;
        notices.iconNoticePlane = Make("IconNoticePlane", noticeCanvas.transform);
        Transform prefabs = Prefabs(notices.transform);
        // Notice stores a separate billing string for each notice ("0", "1" and "2") as
        // NoticeHUD.ToAndroid. The first two go in pfNotices in that order, and the third is kept
        // apart as pfDiscountNotice.
        notices.pfNotices = new[] { Notice<NoticeDiscount>("Notice0", "0", prefabs), Notice<NoticeDiscount1>("Notice1", "1", prefabs) };
        notices.pfDiscountNotice = Notice<NoticeDiscount2>("DiscountNotice", "2", prefabs);
        Button iconButton = Button("IconNotice", prefabs);
        // The icon script sits on the same object as its button, so btnShowNotice is that object's
        // own Button and pfIconNotice is the same object again.
        JALRITIA_IconNotice icon = iconButton.gameObject.AddComponent<JALRITIA_IconNotice>();
        icon.btnShowNotice = iconButton;
        icon.txtCountDown = Text("IconCountDown", iconButton.transform);
        notices.pfIconNotice = icon.gameObject;

        PopManager pops = Make<PopManager>("PopManager", null);
        pops.isDontDestroy = true;
        JALRITIA_PopUI pop = Make<JALRITIA_PopUI>("Pop", Prefabs(pops.transform));
        pop.text = Text("PopText", pop.transform);
        pop.okBtn = Button("PopOk", pop.transform);
        pops.pfPop = pop.gameObject;

        JALRITIA_LoadGame load = Make<JALRITIA_LoadGame>("LoadGame", canvas);
        load.slider = Make<Slider>("LoadSlider", load.transform);
        // This is the scene the loader goes on to, and it must match the name that Register gives
        // BuildMain.
        load.NeedLoadSceneName = "Main";
    }

    /// <summary>
    /// 主菜单场景
    /// </summary>
    public static void BuildMain()
    {
        // First, so that its Awake finds every button before the panels hide themselves.
        BtnSoundManger sound = Make<BtnSoundManger>("BtnSoundManger", null);
        // The clip is blank, and the AudioSource here records each clip passed to PlayOneShot in
        // its played list, which is where a button sound shows up.
        sound._audio = sound.gameObject.AddComponent<AudioSource>();
        sound._sound = new AudioClip();
        Make<LevelNature>("Nature", null);
        JALRITIA_UIManager ui = Make<JALRITIA_UIManager>("UIManager", null);
        Transform canvas = Make<Canvas>("Canvas", null).transform;

        GoldData gold = Make<GoldData>("Gold", canvas);
        Image("GoldIcon", gold.transform);
        Text("GoldText", gold.transform);
        PlayerLevel player = Make<PlayerLevel>("PlayerLevel", canvas);
        player._level = Text("LevelText", player.transform);
        player._exp = Text("ExpText", player.transform);

        // The five panels are direct children of the canvas in this order and are filled in below.
        // Main and SelectPlan refer to each other through _selectPlan and _main.
        Main main = Make<Main>("Main", canvas);
        SelectPlan plan = Make<SelectPlan>("SelectPlan", canvas);
        Level level = Make<Level>("Level", canvas);
        Store store = Make<Store>("Store", canvas);
        Equip equip = Make<Equip>("Equip", canvas);

        main._up = Make("MainUp", main.transform);
        main._down = Make("MainDown", main.transform);
        main._exit = Button("MainExit", main.transform).gameObject;
        main._setting = Button("MainSetting", main.transform).gameObject;
        main._start = Button("Start", main.transform);
        main._selectPlan = plan.gameObject;

        plan._up = Make("PlanUp", plan.transform);
        plan._down = Make("PlanDown", plan.transform);
        plan._setting = Button("PlanSetting", plan.transform).gameObject;
        plan._back = Button("PlanBack", plan.transform).gameObject;
        plan._main = main.gameObject;
        plan._teach = Button("Teach", plan.transform);
        plan._one = Button("StageOne", plan.transform);
        plan._two = Button("StageTwo", plan.transform);
        plan._honor = Button("Honor", plan.transform);
        // In each lock pair, index 0 is the open sprite and index 1 the locked one, in the order
        // named.
        plan._oneLock = Sprites("OneOpen", "OneLocked");
        plan._twoLock = Sprites("TwoOpen", "TwoLocked");
        plan._honorLock = Sprites("HonorOpen", "HonorLocked");
        // 检视面板里绑定的按钮事件
        Button storeButton = Button("StoreBtn", plan.transform);
        // Two listeners on one button run in the order added: the store is shown, then the select
        // panel is hidden. The equip button below does the same for Equip.
        storeButton.onClick.AddListener(() => ui.ShowUI(store.gameObject));
        storeButton.onClick.AddListener(() => ui.HideUI(plan.gameObject));
        Button equipButton = Button("EquipBtn", plan.transform);
        equipButton.onClick.AddListener(() => ui.ShowUI(equip.gameObject));
        equipButton.onClick.AddListener(() => ui.HideUI(plan.gameObject));

        level._up = Make("LevelUp", level.transform);
        level._down = Make("LevelDown", level.transform);
        level._setting = Button("LevelSetting", level.transform).gameObject;
        level._back = Button("LevelBack", level.transform).gameObject;
        level._selectPlan = plan.gameObject;
        level._star = Sprites("Star0", "Star1", "Star2", "Star3");
        // Trace of the loop below: 21 buttons, LevelBtn0 to LevelBtn20, go in select._m_Button.
        // Only buttons 1 to 20 get a "Stars" image, stored one slot lower, so Stars1 is _level[0]
        // and Stars20 is _level[19], while LevelBtn0 has none.
        level._level = new Image[20];
        SelectLevel select = level.gameObject.AddComponent<SelectLevel>();
        select._m_Button = new Button[21];
        for (int i = 0; i <= 20; i++)
        {
            select._m_Button[i] = Button("LevelBtn" + i, level.transform);
            if (i > 0)
            {
                level._level[i - 1] = Image("Stars" + i, select._m_Button[i].transform);
            }
        }

        store._up = Make("StoreUp", store.transform);
        store._down = Make("StoreDown", store.transform);
        store._setting = Button("StoreSetting", store.transform).gameObject;
        store._back = Button("StoreBack", store.transform).gameObject;
        store._selectPlan = plan.gameObject;
        store._buy = new Button[4];
        for (int i = 0; i < 4; i++)
        {
            store._buy[i] = Button("Buy" + i, store.transform);
        }

        equip._up = Make("EquipUp", equip.transform);
        equip._down = Make("EquipDown", equip.transform);
        equip._setting = Button("EquipSetting", equip.transform).gameObject;
        equip._back = Button("EquipBack", equip.transform).gameObject;
        equip._selectPlan = plan.gameObject;
        equip._use = Sprites("InUse", "NotInUse");
        equip._useImage = Image("UseImage", equip.transform);
        equip._timeBtn = Button("TimeUp", equip.transform);
        equip._withstandWindBtn = Button("WindUp", equip.transform);
        equip._timeLv = Text("TimeLv", equip.transform);
        equip._timePrice = Text("TimePrice", equip.transform);
        equip._withstandWindLv = Text("WindLv", equip.transform);
        equip._withstandWindPrice = Text("WindPrice", equip.transform);
        // Scope0 costs 0, upgrades at 100, time 5 and wind 1; Scope1 costs 500, upgrades at 150,
        // time 6 and wind 0.9. _equips holds each scope's Use-button image in id order.
        equip._equips = new[]
        {
            Scope(equip.transform, 0, 0, 100, 5, 1),
            Scope(equip.transform, 1, 500, 150, 6, 0.9f)
        };

        setting settings = Make<setting>("Setting", canvas);
        settings._soundOpen = Button("SoundOpen", settings.transform);
        settings._soundClose = Button("SoundClose", settings.transform);
        settings._low = Button("Low", settings.transform);
        settings._medium = Button("Medium", settings.transform);
        settings._high = Button("High", settings.transform);
        settings._close = Button("SettingClose", settings.transform);
        settings._imageOpen = Sprites("SoundOpenOn", "SoundOpenOff");
        settings._imageClose = Sprites("SoundCloseOn", "SoundCloseOff");
        settings._lowImage = Sprites("LowOn", "LowOff");
        settings._mediumImage = Sprites("MediumOn", "MediumOff");
        settings._highImage = Sprites("HighOn", "HighOff");

        Button("Tip", Make("TipPanel", canvas).transform).gameObject.AddComponent<Tip>();

        JALRITIA_LoginDayUI login = Make<JALRITIA_LoginDayUI>("LoginDay", canvas);
        login.WaitSeconds = 1;
        login.SignBtn = Button("Sign", login.transform);
        // SignBtn and signBtn are two fields set to the same Sign button.
        login.signBtn = login.SignBtn;
        login.CloseBtn = Button("LoginClose", login.transform);
        login.btnSprite = Sprites("Signed", "Sign");
        // signIma is written here without being created, so JALRITIA_LoginDayUI must already give
        // it at least seven slots. Slot i gets SignedDay(i+1), from SignedDay1 in slot 0 to
        // SignedDay7 in slot 6.
        for (int i = 0; i < 7; i++)
        {
            login.signIma[i] = Make("SignedDay" + (i + 1), login.transform);
        }

        Init init = Make<Init>("Init", null);
        // PlayingGold is built under an inactive holder on the root Init object, and _plaing keeps
        // that template's GameObject.
        init._plaing = Make<PlayingGold>("Playing", Prefabs(init.transform)).gameObject;
    }

    /// <summary>
    /// 加载场景
    /// </summary>
    public static void BuildLoading()
    {
        Transform canvas = Make<Canvas>("Canvas", null).transform;
        Loading loading = Make<Loading>("Loading", canvas);
        loading.loadingText = Text("LoadingText", loading.transform);
        loading.progressBar = Image("LoadingBar", loading.transform);
    }

    // 一个瞄准镜：子物体 0 为购买按钮（价格文本在其子物体 0 的子物体 0），子物体 1 为使用按钮
    static Image Scope(Transform parent, int id, float price, float upgradePrice, float time, float wind)
    {
        // A single upgradePrice sets both _timePrice and _withstandWindPrice, so a scope's two
        // upgrades start at the same cost.
        EquipProperty scope = Make<EquipProperty>("Scope" + id, parent);
        scope._id = id;
        scope._price = price;
        scope._timePrice = upgradePrice;
        scope._withstandWindPrice = upgradePrice;
        scope._time = time;
        scope._withstandWind = wind;
        scope._useImg = new Sprite { name = "Scope" + id };
        Button buy = Button("Scope" + id + "Buy", scope.transform);
        Text("Scope" + id + "Price", Make("Scope" + id + "PriceBg", buy.transform).transform);
        return Button("Scope" + id + "Use", scope.transform).image;
    }

    /// <summary>
    /// T is added first and NoticeHUD second on one object under the given holder, so both share
    /// its children Buy, Close, W, Price and JiFei, each named after the notice.
    /// </summary>
    static NoticeHUD Notice<T>(string name, string billingPoint, Transform prefabs) where T : NoticeBasi, new()
    {
        GameObject go = Make(name, prefabs);
        go.AddComponent<T>();
        NoticeHUD hud = go.AddComponent<NoticeHUD>();
        hud.btnBuy = Button(name + "Buy", go.transform);
        hud.btnClose = Button(name + "Close", go.transform);
        hud.btnW = Button(name + "W", go.transform);
        hud.goPrice = Text(name + "Price", go.transform).gameObject;
        hud.goJiFei = Text(name + "JiFei", go.transform).gameObject;
        hud.countDownTime = new CountDownTime { MinuteTimer = 30 };
        hud.spNoticeIcon = new Sprite { name = name };
        hud.ToAndroid = billingPoint;
        return hud;
    }

    // 预制体放在隐藏的父物体下：不被查找，也不收消息
    public static Transform Prefabs(Transform owner)
    {
        GameObject holder = Make("Prefabs", owner);
        // Deactivating the holder makes every child inactive in the hierarchy, while each child
        // keeps its own activeSelf true. Each call makes a new holder named "Prefabs".
        holder.SetActive(false);
        return holder.transform;
    }

    public static GameObject Make(string name, Transform parent)
    {
        var go = new GameObject(name);
        go.transform.SetParent(parent);
        return go;
    }

    public static T Make<T>(string name, Transform parent) where T : Component, new()
    {
        return Make(name, parent).AddComponent<T>();
    }

    public static Image Image(string name, Transform parent)
    {
        return Make<Image>(name, parent);
    }

    public static Text Text(string name, Transform parent)
    {
        return Make<Text>(name, parent);
    }

    public static Button Button(string name, Transform parent)
    {
        // Each button is first an Image, with a Button added on the same object, so every button
        // here also carries an Image.
        Image image = Image(name, parent);
        return image.gameObject.AddComponent<Button>();
    }

    public static Sprite[] Sprites(params string[] names)
    {
        // There is one blank sprite per name, and the indexes that callers rely on follow the
        // order given.
        var sprites = new Sprite[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            sprites[i] = new Sprite { name = names[i] };
        }
        return sprites;
    }
}
