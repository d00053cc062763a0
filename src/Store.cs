/*
 * Shop page that sells four gold packs. Awake wires the four buy buttons, the settings button and
 * the back button, then hides the page. Each time the page is shown, OnEnable broadcasts the four
 * corner buttons to the UI listeners and announces the page change. A buy click passes a string
 * key and a method that broadcasts AddGold to GalveLia.Instance.u3dToJava_msg, and gold is added
 * only if that call invokes the method. Back swaps this page for the plan-selection page.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 店铺内部
/// </summary>
public class Store : MonoBehaviour
{
    #region 字段
    //购买按钮
    public Button[] _buy;

    //购买界面左上角页面按钮
    public GameObject _setting;
    public GameObject _back;
    public GameObject _up;
    public GameObject _down;

    //存储着该对象父对象的子对象中哪一个是规划选项界面
    public GameObject _selectPlan;

    #endregion
    private void Awake()
    {
        //购买按钮点击触发
        _buy[0].onClick.AddListener(OneEvent);
        _buy[1].onClick.AddListener(SixEvent);
        _buy[2].onClick.AddListener(TenEvent);
        _buy[3].onClick.AddListener(TwentyEvent);

        //点击设置按钮，发送函数
        _setting.GetComponent<Button>().onClick.AddListener(() =>
        {
            //发射设置按钮开启事件
            EventCenter.Broadcast(M_EventType.Setting);
        });

        //点击返回按钮，发送函数
        _back.GetComponent<Button>().onClick.AddListener(() =>
        {
            Back();
        });

        // Hidden once set up, so the page only appears when something else activates it.
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        //发一次数据
        EventCenter.Broadcast(M_EventType.UIInit, _setting, _back, _up, _down);
        //发移动函数
        EventCenter.Broadcast(M_EventType.UIMove, _setting, _back, _up, _down);
        //发游戏机能UI界面卸载的消息
        EventCenter.Broadcast(M_EventType.UIFunctionMove);
        EventCenter.Broadcast(M_EventType.OpenMessage);
    }

    #region 购买按钮函数
    //4个购买按钮的点击函数
    private void OneEvent()
    {
        // Keys "0" to "3" pair with One, Six, Ten and Twenty, which add 100, 600, 1200 and 2500
        // gold.
        GalveLia.Instance.u3dToJava_msg("0", One, null);
    }
    private void SixEvent()
    {
        GalveLia.Instance.u3dToJava_msg("1", Six, null);
    }
    private void TenEvent()
    {
        GalveLia.Instance.u3dToJava_msg("2", Ten, null);
    }
    private void TwentyEvent()
    {
        GalveLia.Instance.u3dToJava_msg("3", Twenty, null);
    }
    /// <summary>
    /// 购买100金币
    /// </summary>
    private void One()
    {
        EventCenter.Broadcast(M_EventType.AddGold, 100);
    }
    /// <summary>
    /// 购买600金币
    /// </summary>
    private void Six()
    {
        EventCenter.Broadcast(M_EventType.AddGold, 600);
    }
    /// <summary>
    /// 购买1200金币
    /// </summary>
    private void Ten()
    {
        EventCenter.Broadcast(M_EventType.AddGold, 1200);
    }
    /// <summary>
    /// 购买2500金币
    /// </summary>
    private void Twenty()
    {
        EventCenter.Broadcast(M_EventType.AddGold, 2500);
    }
    #endregion

    /// <summary>
    /// 退出当前页面
    /// </summary>
    private void Back()
    {
        _selectPlan.SetActive(true);
        gameObject.SetActive(false);
    }
}
