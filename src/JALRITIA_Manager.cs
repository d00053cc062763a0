/*
 * Static entry point that lets gift notices and pop-up messages show only when a canvas exists.
 * GetMainCanvas stores in MainCanvas the enabled canvas with the highest sortingOrder; ShowNotice
 * then defers to NoticeManager, and ShowPop passes MainCanvas to PopManager. InitManager, called
 * from GalveLia.Start, must run first so that NoticeManager's per-notice state exists.
 */
using UnityEngine;

public static class JALRITIA_Manager
{
    private static string TAG = "JALRITIA_Manager: ";
    /// <summary>
    /// 寻找带有canvas 组建的 gameObject(就是寻找整场景中的canvas)
    /// </summary>
    /// <returns></returns>
    private static Canvas MainCanvas;

    private static bool GetMainCanvas()
    {
        Canvas[] canvass = Object.FindObjectsOfType<Canvas>();

        if (canvass.Length == 0)
        {
            Debug.LogWarning(TAG + " There is no canvas in the scene, please add the canvas");
            return false;
        }

        //先赋值第一个 gameobject
        MainCanvas = canvass[0];

        // The search starts from the first canvas found even if it is disabled; for example,
        // orders 0, 5 and a disabled 10 select 5.
        foreach (var item in canvass)
        {
            if (item.enabled && item.sortingOrder > MainCanvas.sortingOrder)
            {
                MainCanvas = item;
            }
        }

        Debug.Log(TAG + " MainCanvas name is " + MainCanvas.name + " And sortingOrder = " + MainCanvas.sortingOrder);
        return true;
    }
    
    /// <summary>
    /// 显示礼包
    /// </summary>
    /// <param name="type">对应礼包角标</param>
    /// <returns></returns>
    public static bool ShowNotice(int type = -1)
    {
        // With no GalveLia instance the flag is not checked, and the notice may still show.
        if(GalveLia.Instance != null && GalveLia.Instance.isShowNotice == "0")
        {
            Debug.Log("礼包参数为 0，不显示礼包");
            return false;
        }
        if (GetMainCanvas() && NoticeManager.Instance.isCanShow)
        {
            return NoticeManager.Instance.ShowNotice(type);
        }
        return false;
    }
    /// <summary>
    /// 弹出文字
    /// </summary>
    /// <param name="str"></param>
    public static void ShowPop(string str)
    {
        if(GetMainCanvas())
        {
            PopManager.Instance.ShowPop(str, MainCanvas);
        }
    }
    public static void InitManager()
    {
        NoticeManager.Instance.Init();
        PopManager.Instance.Init();
    }

}
