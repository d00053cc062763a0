/*
 * Limited-time gift offer whose countdown text ticks down each frame from the Inspector's hours,
 * minutes and seconds, destroying this object at zero. The gift button opens the purchase panel,
 * the X button closes it, and buying sends code "90" through GalveLia. A successful purchase also
 * destroys the object. The W button buys when isOpenWClick is set and otherwise just closes the
 * panel.
 */
using UnityEngine;
using UnityEngine.UI;
public class JALRITIA_LimitTime : MonoBehaviour
{
    private string TAG = "JALRITIA_LimitTime";

    [Header("以下为控件")]
    [Tooltip("倒计时文本")]
    public Text m_ClockText;
    [Tooltip("礼包清单文本")]
    public Text GiftListText;
    [Tooltip("显示购买（礼包）按钮")]
    public Button GiftBtn;
    [Tooltip("购买按钮")]
    public Button BuyGiftBtn;
    [Tooltip("关闭购买界面按钮")]
    public Button XBtn;
    [Tooltip("误点击按钮")]
    public Button WBtn;
    [Tooltip("购买界面")]
    public GameObject ShowGiftUI;

    [Header("----------------分割线----------------")]
    [Space]
    [Header("以下为控制参数")]
    [Tooltip("礼包清单文本"),Multiline]
    [Header("此文本可以不用")]
    public string GiftListStr;

    [Header("以下三个参数为时长-时-分-秒")]
    [Tooltip("倒计时时长")]
    public float HourTimer = 0;
    [Tooltip("倒计时分长")]
    public float MinuteTimer = 0;
    [Tooltip("倒计时秒长")]
    public float SecondTimer = 0;
    
    /// <summary>
    /// Display parts derived from m_Timer, recalculated on every tick.
    /// </summary>
    private int m_Hour;
    private int m_Minute;
    private int m_Second;
    /// <summary>
    /// Remaining seconds, starting at Hour*3600 + Minute*60 + Second, so 0 h 1 min 30 s gives 90.
    /// </summary>
    private float m_Timer;

    [Header("控制是否需要误点击")]
    [Tooltip("误点击开关")]
    public bool isOpenWClick;

    void Start()
    {
        GiftBtn.onClick.AddListener(() => { ShowGift(); });
        BuyGiftBtn.onClick.AddListener(() => { BuyGift(); });
        XBtn.onClick.AddListener(() => { HideGift(); });
        WBtn.onClick.AddListener(() =>
        {
            if(isOpenWClick)
            {
                BuyGift();
            }
            else
            {
                HideGift();
            }
        });

        GiftListText.text = GiftListStr;
        ShowGiftUI.SetActive(false);
        m_Timer = HourTimer * 3600 + MinuteTimer * 60 + SecondTimer;
    }

    void Update()
    {
        // This is checked before ticking, so a zero-length setup destroys the object on its first
        // Update without drawing the clock.
        if(m_Timer <= 0)
        {
            DestroyThis();
        }
        else
        {
            TimeCountDown();
        }
    }

    /// <summary>
    /// 显示购买界面
    /// </summary>
    void ShowGift()
    {
        ShowGiftUI.SetActive(true);
    }
    /// <summary>
    /// 隐藏购买界面
    /// </summary>
    void HideGift()
    {
        ShowGiftUI.SetActive(false);
    }
    /// <summary>
    /// 计费点
    /// </summary>
    void BuyGift()
    {
        // The fail callback is null, so a failed purchase leaves the panel open and the timer
        // running.
        GalveLia.Instance.u3dToJava_msg("90", GetGift, null);
    }
    /// <summary>
    /// 购买成功会调
    /// </summary>
    void GetGift()
    {
        DestroyThis();
    }
    /// <summary>
    /// 销毁
    /// </summary>
    private void DestroyThis()
    {
        Destroy(gameObject);
    }
    /// <summary>
    /// 倒计时
    /// </summary>
    void TimeCountDown()
    {
        m_Timer -= Time.deltaTime;

        // Example: 90.4 seconds left gives 30 s, 1 min and 0 h, shown as "00:01:30".
        m_Second = (int)(m_Timer % 60) % 60;
        m_Minute = (int)(m_Timer / 60) % 60;
        m_Hour = (int)(m_Timer / 3600);
        m_ClockText.text = string.Format("{0:d2}:{1:d2}:{2:d2}", m_Hour, m_Minute, m_Second);
    }
}
