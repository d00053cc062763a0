using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The start: plays Unity's part for the menu scenes on the engine stand-in. It loads the first
/// scene, runs frames of 1/60 s and reads one word a line from standard input:
/// tap NAME, wait SECONDS, key KEY, look. End of input, or the game quitting, ends it.
/// </summary>
public static class Program
{
    public const float FrameTime = 1 / 60f;

    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(Scenes.First);
        Wait(FrameTime);
        string line;
        while (!EngineHost.QuitCalled && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        // 关闭游戏：销毁所有物体并保存存档，如 Unity 所做
        EngineHost.Quit();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 2);
        string arg = words.Length > 1 ? words[1].Trim() : "";
        KeyCode key;
        float seconds;
        switch (words[0])
        {
            case "tap":
                if (!Tap(arg))
                {
                    Console.WriteLine("> nothing to tap: " + arg);
                }
                break;
            case "wait" when float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds):
                Wait(seconds);
                break;
            case "key" when Enum.TryParse(arg, true, out key):
                EngineHost.Press(key);
                Wait(FrameTime);
                break;
            case "look":
                Look();
                break;
            case "":
                break;
            default:
                Console.WriteLine("> say: tap NAME, wait SECONDS, key Q|I, look");
                break;
        }
    }

    // 像手指一样点击场景中名为 name 的按钮
    public static bool Tap(string name)
    {
        GameObject go = GameObject.Find(name);
        return go != null && EngineHost.Tap(go.GetComponent<Button>());
    }

    public static void Wait(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / FrameTime) && !EngineHost.QuitCalled; i++)
        {
            EngineHost.Frame(FrameTime);
        }
    }

    static void Look()
    {
        Console.WriteLine("> scene " + SceneManager.GetActiveScene().name);
        foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
        {
            Console.WriteLine("> button " + button.name + (button.enabled && button.interactable ? "" : " (not interactable)"));
        }
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
        {
            Console.WriteLine("> text " + text.name + ": " + text.text);
        }
    }
}
