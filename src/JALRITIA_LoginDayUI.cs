/*
 * Runs a seven-day sign-in panel whose state lives in PlayerPrefs: a count under SignNumPrefs and
 * the last sign-in date under SignDataPrefs. Start reads both, hides the panel if today is already
 * signed, clears them when the week changed or a finished seven-day run sees a new day, then draws
 * the ticks and button. A click on a new day raises the count, saves it, redraws and grants that
 * day's reward, and the panel closes after WaitSeconds either way.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//7日登录
public class JALRITIA_LoginDayUI : MonoBehaviour
{
    public Button SignBtn;
    public Button CloseBtn;

    private int signNum;    //记录已经签到次数
    private DateTime today;
    /// <summary>
    /// Date of the last sign-in; when nothing is saved it keeps DateTime's default value, which
    /// never matches today.
    /// </summary>
    private DateTime beforDay;

    public const string SignNumPrefs = "SignNum";               //数据储存
    public const string SignDataPrefs = "SignData";             //数据储存 


    [HeaderAttribute("测试-日期")]
    [TooltipAttribute("格式：MM/DD/YYYY")]
    public string TestDay;

    [HeaderAttribute("测试开关")]
    [TooltipAttribute("勾选之后会根据以下的两个参数设定签到的状态")]
    public bool IsTest = false;           //控制设定签到天数的开关
    [HeaderAttribute("测试-已经签到次数")]
    [TooltipAttribute("默认为0，不可超过7")]
    [Range(0, 7)]
    public int TesdSignNum = -1;         //测试选择界面

    [Space]
    [HeaderAttribute("点击领取后关闭前等待的时间（s）")]
    public float WaitSeconds;            //点击领取后关闭前等待的时间

    [HeaderAttribute("签到按钮图标-需要修改")]
    [TooltipAttribute("0,已签到;1,签到")]
    public Sprite[] btnSprite = new Sprite[2];            //签到按钮的图标切换  (0,已签到;1,签到;)


    [Space]
    [HeaderAttribute("签到成功图标-不修改")]
    public GameObject[] signIma = new GameObject[7];          //签到成功的所有图标

    [HeaderAttribute("签到按钮-不修改")]
    public Button signBtn;                        //签到按钮

    string TAG = "SevenDayLogon";                    //打印的头

    void Awake()
    {
        CloseBtn.onClick.AddListener(() =>
        {
            Close();
        });

        SignBtn.onClick.AddListener(() =>
        {
            OnSignClick();
        });

        //测试预设数据
        if (IsTest)
        {
            // Runs in Awake so the test values overwrite the saved ones before Start reads them.
            PlayerPrefs.SetString(SignDataPrefs, TestDay);
            PlayerPrefs.SetInt(SignNumPrefs, TesdSignNum);
        }
    }

    void Start()
    {

        today = DateTime.Today;
        if (PlayerPrefs.HasKey(SignDataPrefs))
        {
            // Read back with DateTime.Parse in the current culture, matching the today.ToString()
            // format written in OnSignClick.
            beforDay = DateTime.Parse(PlayerPrefs.GetString(SignDataPrefs));
        }
        Debug.Log(TAG + " today is " + today + " And beforDay is " + beforDay);

        //判断是否是第二天显示  是 就显示  不是 就隐藏
        gameObject.SetActive(!IsOneDay(today, beforDay));

        if (!PlayerPrefs.HasKey(SignNumPrefs))
        {
            PlayerPrefs.SetInt(SignNumPrefs, 0);
        }

        //刷新
        signNum = PlayerPrefs.GetInt(SignNumPrefs);

        //max
        SignIsMax();

        // Two reset cases: the last sign-in lies in an earlier Monday-to-Sunday week, or all seven
        // days were done and today is a new day. With no saved date NeedClean sees a different
        // week, so a first run also starts at zero.
        if (NeedClean() || (!IsOneDay(today, beforDay) && signNum == 7))
        {
            PlayerPrefs.DeleteKey(SignNumPrefs);
            PlayerPrefs.DeleteKey(SignDataPrefs);
            signNum = 0;
        }

        RefreshView();

    }

    /// <summary>
    ///  关闭登录界面
    /// </summary>
    private void Close()
    {
        Destroy(this.gameObject);
    }

    /// <summary>
    /// 本日 签到
    /// </summary>
    private void OnSignClick()
    {
        // Only the first click of a day counts; later clicks on the same day just close the panel.
        if (!IsOneDay(beforDay, today))
        {
            signNum += 1;
            beforDay = today;
            Debug.Log(TAG + " OnSignClick and SignDay " + signNum);
            PlayerPrefs.SetString(SignDataPrefs, today.ToString());    //数据记录
            PlayerPrefs.SetInt(SignNumPrefs, signNum);
            RefreshView();
            UserGift();
        }
        StartCoroutine(HideThis());
    }

    IEnumerator HideThis()
    {
        yield return new WaitForSeconds(WaitSeconds);
        Close();
    }

    /// <summary>
    /// 刷新显示
    /// </summary>
    private void RefreshView()
    {
        // All ticks are cleared first so a lowered count, such as after a reset, leaves no stale
        // ticks.
        foreach (var ima in signIma)
        {
            ima.gameObject.SetActive(false);
        }

        // signNum has been clamped to 0–7 by SignIsMax, so it never runs past the seven entries of
        // signIma.
        for (int i = 0; i < this.signNum; i++)
        {
            signIma[i].SetActive(true);
        }

        // The button is disabled only when the saved date is today and at least one sign-in
        // exists.
        if (IsOneDay(beforDay, today) && signNum > 0)
        {
            signBtn.enabled = false;                                            //不能按
            signBtn.image.sprite = btnSprite[0];                    //0,已签到   配置图片
        }
        else
        {
            //可以签到
            signBtn.enabled = true;
            signBtn.image.sprite = btnSprite[1];                    //1,签到      配置图片
        }

    }

    /// <summary>
    /// 是否是同一天
    /// </summary>
    /// <param name="t1">时间1</param>
    /// <param name="t2">时间2</param>
    /// <returns></returns>
    private bool IsOneDay(DateTime t1, DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }

    /// <summary>
    /// 得到那一周的周一
    /// </summary>
    /// <param name="t">当前日期</param>
    /// <returns></returns>
    private DateTime GetMonday(DateTime t)
    {
        // DayOfWeek counts Sunday as 0, so Sunday is moved to 7 to make weeks run Monday to
        // Sunday; e.g. Wednesday is 3 and goes back 2 days, Sunday goes back 6 days.
        int weeknow = Convert.ToInt32(t.DayOfWeek);     //今天是本周的第几天 周日作为第一天
        weeknow = (t.DayOfWeek == DayOfWeek.Sunday) ? 7 : weeknow;           //可以计算这天是第几天以后 有多少天
        return t.AddDays(1 - weeknow);
    }

    /// <summary>
    /// 是否需要清除储存
    /// </summary>
    /// <returns></returns>
    private bool NeedClean()
    {
        DateTime mondayToday = GetMonday(today);
        DateTime mondayBefor = GetMonday(beforDay);
        return !IsOneDay(mondayToday, mondayBefor);
    }

    /// <summary>
    /// 签到奖励
    /// </summary>
    private void UserGift()
    {
        // signNum has already been raised for today, so case 1 is the first day's reward; day 2
        // writes the "Day2" key instead of broadcasting gold.
        switch (signNum)
        {
            case 1:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 30);
                break;
            case 2:
                PlayerPrefs.SetInt("Day2", 0);
                break;
            case 3:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 40);
                break;
            case 4:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 50);
                break;
            case 5:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 80);
                break;
            case 6:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 100);
                break;
            case 7:
                EventCenter.Broadcast<int>(M_EventType.AddGold, 200);
                break;
        }


    }

    /// <summary>
    /// 判断已经签到是否越界
    /// </summary>
    private void SignIsMax()
    {
        if (signNum > 7)
        {
            signNum = 7;
        }

        if (signNum < 0)
        {
            signNum = 0;
        }

        // Writes the clamped value back so a test value of -1 or above 7 is not read again.
        PlayerPrefs.SetInt(SignNumPrefs, signNum);

    }
}
