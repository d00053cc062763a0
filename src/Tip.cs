/*
 * Toggles the parent popup in response to the TipOpen and TipClose events. Clicking this object
 * broadcasts TipClose, so every subscriber to that event hears the close, not only this one.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 用于显示和关闭提示弹出框的类
/// </summary>
public class Tip : MonoBehaviour
{
    #region 字段
    //bg集合的父类
    private GameObject _parent;
    #endregion

    #region

    private void Start()
    {
        _parent = gameObject.transform.parent.gameObject;
        EventCenter.AddListener(M_EventType.TipOpen, Show);
        EventCenter.AddListener(M_EventType.TipClose, Close);
        gameObject.GetComponent<Button>().onClick.AddListener(() =>
        {
            //接收到关闭请求，关闭
            EventCenter.Broadcast(M_EventType.TipClose);
        });
        //初始时关闭提示框
        _parent.SetActive(false);
    }
    /// <summary>
    /// Unsubscribing stops the event center from calling Show or Close on a destroyed object.
    /// </summary>
    private void OnDestroy()
    {
        //删除两个订阅的事件
        EventCenter.RemoveListener(M_EventType.TipClose, Close);
        EventCenter.RemoveListener(M_EventType.TipOpen, Show);
    }
    /// <summary>
    /// 用于打开提示框的函数
    /// </summary>
    private void Show()
    {
        _parent.SetActive(true);
    }
    /// <summary>
    /// 用于关闭提示框
    /// </summary>
    private void Close()
    {
        _parent.SetActive(false);
    }
    #endregion
}
