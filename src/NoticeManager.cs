/*
 * Decides when and which gift-notice prefab to show, and turns closed notices into icons.
 * ShowNotice enforces a cooldown through the coroutine and the isCanShow flag, plus a per-day cap
 * of TodayCount shows. Once the cap is reached, it falls back to the discount prefab if GalveLia
 * reports a purchase. Init must run before use because it sizes isShowIconNotice to match the
 * prefab list that AddIconNotice indexes into.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// 礼包控制脚本
/// </summary>
public class NoticeManager : JALRITIA_Instance<NoticeManager>
{
    [HideInInspector]
    public List<bool> isShowIconNotice = new List<bool>();

    private DateTime today;
    private DateTime beforDay;

    private string TAG = "NoticeManager";

    [Header("每天显示次数上限")]
    public int TodayCount;
    [Header("今日显示次数")]
    [SerializeField]
    private int _todayCount;

    [Header("显示礼包倒计时")]
    [SerializeField]
    private float _showNoticeCD;
    private bool _isShowNotice;

    [Header("以下控件不变")]
    public GameObject pfNoticeCanvas;

    public GameObject iconNoticePlane;

    public GameObject pfIconNotice;

    [Header("礼包预制体")]
    public NoticeHUD[] pfNotices;

    // 礼包修改 策划需求
    [Header("优惠礼包预制体")]
    public NoticeHUD pfDiscountNotice;

    [Header("两次显示礼包时间间隔/s")]
    public float ShowNoticeCD = 30;

    public bool isCanShow { get { return _isShowNotice; } }

  
    /// <summary>
    /// Each call appends pfNotices.Length more flags. On the first call beforDay still holds
    /// DateTime's default, so the day test fails and the count starts at zero.
    /// </summary>
    public void Init()
    {
        if (pfNotices.Length == 0)
        {
            Debug.LogError(TAG + " 没有任何礼包，请添加！");
            Destroy(gameObject);
        }
        if (pfDiscountNotice == null)
        {
            Debug.LogError(TAG + " 没有添加优惠礼包！");
            Destroy(gameObject);
        }
        for (int i = 0; i < pfNotices.Length; i++)
        {
            isShowIconNotice.Add(false);
        }

        _isShowNotice = true;
        today = System.DateTime.Today;
        if (!IsOneDay(today, beforDay))
        {
            _todayCount = 0;
            beforDay = today;
        }
    }

    /// <summary>
    /// 显示公告
    /// </summary>
    /// <param name="type">如果不传，则随机显示礼包</param>
    public bool ShowNotice(int type = -1)
    {
        // The cooldown starts on every call made while idle, even if this call then returns false.
        if (_isShowNotice)
        {
            // ShowNotice() with no argument binds to the coroutine overload, because C# prefers
            // the candidate that needs no default arguments.
            StartCoroutine(ShowNotice());
            _isShowNotice = false;
        }

        //如果礼包角标超出，则取最后一个
        if (type >= pfNotices.Length)
        {
            Debug.LogWarning(TAG + "传入礼包角标超出");
            type = Mathf.Min(type, pfNotices.Length - 1);
        }

        if (type == -1)
        {
            // The integer upper bound is exclusive, so every prefab index can be picked.
            type = UnityEngine.Random.Range(0, pfNotices.Length);
        }

        var goNotice = pfNotices[type].gameObject;

        if (pfNotices[type].GetComponent<NoticeHUD>() == null)
        {
            Debug.LogError(TAG + "公告预制体无基本公告脚本");
            return false;
        }

        if (_todayCount >= TodayCount)
        {
            if (!GalveLia.Instance.isBuy)
            {
                Debug.Log(TAG + "今日显示礼包次数达到上限");
                return false;
            }
            //如果已经购买过礼包，则修改为购买礼包显示形式
            goNotice = pfDiscountNotice.gameObject;
            // -2 marks the discount notice; AddIconNotice rejects it when that HUD is closed.
            type = -2;
        }

        if (pfNoticeCanvas != null)
        {
            Debug.Log(TAG + "显示了" + type + "号礼包");
            _todayCount++;
            NoticeHUD hud = Instantiate(goNotice, pfNoticeCanvas.transform).GetComponent<NoticeHUD>();
            hud.type = type;
            return true;
        }
        else
        {
            Debug.Log(TAG + "礼包预制体为空");
            return false;
        }
    }

    /// <summary>
    /// 显示礼包 倒计时
    /// </summary>
    /// <returns></returns>
    IEnumerator ShowNotice()
    {
        Debug.Log(TAG + " 开始礼包倒计时");
        // With ShowNoticeCD at 30 and the counter at 0, the counter climbs once per second. The
        // flag turns true on the 31st pass, about 30 seconds later, and the loop then ends after
        // one more wait.
        do
        {
            if (_showNoticeCD >= ShowNoticeCD)
            {
                _showNoticeCD = 0;
                _isShowNotice = true;
            }
            else
            {
                _showNoticeCD++;
            }

            yield return new WaitForSeconds(1);
        }
        while (!_isShowNotice);
        Debug.Log(TAG + " 停止礼包倒计时");
        StopCoroutine(ShowNotice());
        yield return null;
    }

    public void AddIconNotice(int noticeType)
    {
        if (noticeType < 0 || noticeType >= pfNotices.Length)
        {
            Debug.LogWarning(TAG + "传入礼包角标超出");
            return;
        }
        // A type whose flag is already true gets no further icon.
        if (iconNoticePlane != null && !isShowIconNotice[noticeType])
        {
            Debug.Log(TAG + "增加了" + noticeType + "号礼包");
            isShowIconNotice[noticeType] = true;

            JALRITIA_IconNotice icon = Instantiate(pfIconNotice, iconNoticePlane.transform).GetComponent<JALRITIA_IconNotice>();
            icon.type = noticeType;
            icon.Init(pfNotices[noticeType].spNoticeIcon, pfNotices[noticeType].countDownTime);
        }
    }

    private bool IsOneDay(DateTime t1, DateTime t2)
    {
        return t1.Year == t2.Year && t1.Month == t2.Month && t1.Day == t2.Day;
    }
}
