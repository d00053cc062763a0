// Stand-in for the game's Android Java layer (device and billing host, not rebuilt). It keeps the
// calls it gets and answers on the next frame through SendMessage to "GalveLia", as that layer does.
// Billing answers unpaid ("fail"); only a test's own call sets PaySucceeds.
using System.Collections.Generic;
using UnityEngine;

public static class JavaLayer
{
    // Method and message of each call, in order.
    public static readonly List<KeyValuePair<string, string>> Calls = new List<KeyValuePair<string, string>>();

    public static bool PaySucceeds;

    internal static void Receive(string method, string msg)
    {
        Debug.Log("JavaLayer " + method + " " + msg);
        Calls.Add(new KeyValuePair<string, string>(method, msg));
        switch (method)
        {
            case "u3dToJava_initQuest":
                Answer("javaToU3d_InitEnd", null);
                break;
            case "u3dToJava_msg":
                Answer("javaToU3d_back", PaySucceeds ? "success" : "fail");
                break;
            case "u3dToJava_exit":
                EngineHost.nextFrame.Add(Application.Quit);
                break;
        }
    }

    static void Answer(string method, string msg)
    {
        EngineHost.nextFrame.Add(() =>
        {
            GameObject galveLia = GameObject.Find("GalveLia");
            if (galveLia != null)
            {
                galveLia.SendMessage(method, msg);
            }
        });
    }

    internal static void Clear()
    {
        Calls.Clear();
        PaySucceeds = false;
    }
}
