/*
 * Gives each test a fresh, shared world: the constructor deletes the PlayerPrefs file, resets the
 * engine host and registers the menu scenes. The helpers drive simulated time and taps, read UI
 * text, capture console output and check recorded JavaLayer calls. A level scene must be
 * registered before anything loads it, so PlayLevelOne registers BuildLevel first and then taps
 * through the menus.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine stand-in is one static world.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a reset world with empty PlayerPrefs (kept in a file of the tests' own)
/// and the example's menu scenes registered. Level scenes are built here, as the scripts find them.
/// </summary>
public abstract class World
{
    /// <summary>
    /// The file sits in the temp directory under a fixed name, so every test points at the same
    /// file and deletes it again.
    /// </summary>
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "sniper-tests-playerprefs.json");

    /// <summary>
    /// The static constructor runs once, before any World is built, so the variable already names
    /// the file when the first test resets.
    /// </summary>
    static World()
    {
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
    }

    protected World()
    {
        // File.Delete does not throw when the file is missing, so the first test also starts
        // without errors.
        File.Delete(prefs);
        EngineHost.Reset();
        Scenes.Register();
    }

    protected static void Wait(float seconds)
    {
        Program.Wait(seconds);
    }

    protected static void Frame()
    {
        Program.Wait(Program.FrameTime);
    }

    protected static void Tap(string name)
    {
        // Tap returns false when nothing could be tapped, and the test then fails with "tap " plus
        // the name.
        Assert.True(Program.Tap(name), "tap " + name);
    }

    protected static GameObject Find(string name)
    {
        return GameObject.Find(name);
    }

    protected static T Find<T>(string name)
    {
        // Finds the object by name, then takes component T from that object.
        return GameObject.Find(name).GetComponent<T>();
    }

    // What the game logs while the action runs.
    protected static string Logged(Action action)
    {
        StringWriter log = new StringWriter();
        TextWriter console = Console.Out;
        // Output goes to the StringWriter until the old writer is put back, so only the action's
        // logging is returned.
        Console.SetOut(log);
        action();
        Console.SetOut(console);
        return log.ToString();
    }

    protected static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    protected static string ActiveScene
    {
        get { return SceneManager.GetActiveScene().name; }
    }

    protected static void Load(string scene, Action builder = null)
    {
        if (builder != null)
        {
            // Without a builder, the scene must already be registered, as the menu scenes are.
            EngineHost.RegisterScene(scene, builder);
        }
        SceneManager.LoadScene(scene);
        // One frame passes after the load request before the caller continues.
        Frame();
    }

    protected static bool Called(string method, string msg = null)
    {
        // Both key and message must match, so the default null message only matches calls recorded
        // with a null message.
        return JavaLayer.Calls.Exists(c => c.Key == method && c.Value == msg);
    }

    // The game's start: the first scene, then Main once GalveLia's init is answered.
    protected static void StartGame()
    {
        Load(Scenes.First);
        Wait(2.5f);
    }

    // From the menu, stage one's first level, through the Loading scene.
    protected static void PlayLevelOne()
    {
        // The builder is registered before the game starts, because the level button later loads
        // Level01 by name.
        EngineHost.RegisterScene("Level01", BuildLevel);
        StartGame();
        Tap("Start");
        Tap("StageOne");
        Frame();
        Tap("LevelBtn1");
        // Two seconds allow for the Loading scene, and the assertion checks that Level01 is then
        // active.
        Wait(2);
        Assert.Equal("Level01", ActiveScene);
    }

    // A level scene's objects, with the names and child order that the scripts look up.
    protected static void BuildLevel()
    {
        Transform canvas = Scenes.Make<Canvas>("Canvas", null).transform;
        GameObject player = Scenes.Make("Player", null);
        player.AddComponent<FPSController>();
        player.AddComponent<GunHanddle>();
        Transform body = Scenes.Make("Body", player.transform).transform;
        Scenes.Make("Gun", body);
        Scenes.Make("Scope", body);
        Scenes.Make<AudioSource>("Voice", body);
        // The InitPos object takes the scene's own name and sits at (5, 0, 7).
        Scenes.Make<InitPos>("Level01", null).transform.position = new Vector3(5, 0, 7);
        Scenes.Make<Score>("Score", null);

        Image bar = Scenes.Image("Bar", Scenes.Make("TargetScore", canvas).transform);
        // The bar is 300 by 20, and the stars and target text are its children.
        bar.rectTransform.sizeDelta = new Vector2(300, 20);
        TargetScore target = bar.gameObject.AddComponent<TargetScore>();
        target._starOne = Scenes.Image("StarOne", bar.transform);
        target._starTwo = Scenes.Image("StarTwo", bar.transform);
        target._starThree = Scenes.Image("StarThree", bar.transform);
        target._targetScore = Scenes.Text("Target", bar.transform);

        NextLevel result = Scenes.Make<NextLevel>("CloseAnAccount", canvas);
        result.gameObject.AddComponent<SelectLevel>();
        // The result panel starts at zero scale, and its three stars start at zero scale and
        // inactive, so nothing shows until a level ends.
        result.transform.localScale = Vector3.zero;
        result._next = Scenes.Button("Next", result.transform);
        result._menu = Scenes.Button("Menu", result.transform);
        result._addGold = Scenes.Text("AddGold", result.transform);
        result._addExp = Scenes.Text("AddExp", result.transform);
        result._star = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // The stars are named ResultStar0, ResultStar1 and ResultStar2.
            result._star[i] = Scenes.Make("ResultStar" + i, result.transform);
            result._star[i].transform.localScale = Vector3.zero;
            result._star[i].SetActive(false);
        }
        result.time = 0.4f;
        result.sound_Star = new AudioClip();

        Scenes.Image("GoldIcon", Scenes.Make<GoldData>("GoldPlaying", canvas).transform);
        // GoldPlayingText is placed under GoldPlaying, which is found by name just after it is
        // made.
        Scenes.Text("GoldPlayingText", GameObject.Find("GoldPlaying").transform);
        PlayerLevel level = Scenes.Make<PlayerLevel>("LevelPlaying", canvas);
        level._level = Scenes.Text("LevelPlayingLevel", level.transform);
        level._exp = Scenes.Text("LevelPlayingExp", level.transform);
        Transform hudGold = Scenes.Make("PlayingGold", canvas).transform;
        Scenes.Image("HudGoldIcon", hudGold);
        Scenes.Text("HudGold", hudGold);
        Transform hudLevel = Scenes.Make("PlayingLevel", canvas).transform;
        Scenes.Text("HudLevel", hudLevel);
        Scenes.Text("HudExp", hudLevel);

        // ETCZoom sits on the joystick object and holds the Player object.
        Scenes.Make<ETCJoystick>("New Joystick", canvas).gameObject.AddComponent<ETCZoom>()._player = player;
        Scenes.Text("Bullets", canvas).gameObject.AddComponent<SurplusNum>();
        Magnify magnify = Scenes.Make<Magnify>("Magnify", canvas);
        // Magnify uses the Player's GunHanddle, and its buttons are listed as Zoom1, Zoom2, Zoom3.
        magnify.Gun = player.GetComponent<GunHanddle>();
        magnify.btn_Magnify = new[] { Scenes.Button("Zoom1", magnify.transform), Scenes.Button("Zoom2", magnify.transform), Scenes.Button("Zoom3", magnify.transform) };
    }
}
