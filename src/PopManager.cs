/*
 * Shows a text pop-up by instantiating pfPop under the given canvas and setting its text through
 * JALRITIA_PopUI.
 */
using UnityEngine;

/// <summary>
/// 消息弹窗（金币不足/成功领取/领取失败……）
/// </summary>
public class PopManager : JALRITIA_Instance<PopManager>
{
    private string TAG = "PopManager ";

    [Space]
    [Header("消息弹窗的预制体")]
    public GameObject pfPop;

    public void Init()
    {
        
    }

    /// <summary>
    /// 弹出文字
    /// </summary>
    /// <param name="str"></param>
    public void ShowPop(string str, Canvas canvas = null)
    {
        if (pfPop.GetComponent<JALRITIA_PopUI>() == null)
        {
            Debug.LogError(TAG + "Prefabs have no basic scripts");
            return;
        }

        // With no canvas nothing is shown; JALRITIA_Manager.ShowPop calls this only after finding
        // one.
        if(canvas != null)
        {
            GameObject pop = Instantiate(pfPop, canvas.transform);
            JALRITIA_PopUI baseUI = pop.GetComponent<JALRITIA_PopUI>();
            baseUI.SetText(str);
        }
    }
}
