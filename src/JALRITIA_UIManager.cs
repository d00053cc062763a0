/*
 * Turns a given GameObject on or off with a log line, and logs a warning from OnTestBtnClick; all
 * three are public instance methods.
 */
using UnityEngine;

public class JALRITIA_UIManager : MonoBehaviour
{
    private static string TAG = "JALRITIA_UIManager";

    public void ShowUI(GameObject UI)
    {
        Debug.Log(TAG + "显示UI：" + UI.name);
        UI.SetActive(true);
    }

    public void HideUI(GameObject UI)
    {
        Debug.Log(TAG + "隐藏UI：" + UI.name);
        UI.SetActive(false);
    }

    public void OnTestBtnClick()
    {
        Debug.LogWarning(TAG + "点到了测试按钮");
    }

}
