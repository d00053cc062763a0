/*
 * Shows a notice icon whose button opens a notice through NoticeManager and whose text counts down
 * a CountDownTime. Init must run before the countdown is useful, since it stores the timer that
 * CountDown and SetTime both read and write; a click that NoticeManager accepts clears that type's
 * icon flag and destroys the icon.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_IconNotice : MonoBehaviour
{
    [HeaderAttribute("以下控件不变")]
    public Button btnShowNotice;
    public Text txtCountDown;

    [HideInInspector]
    public int type;
    [HideInInspector]
    public CountDownTime countDownTime;

    private void Awake()
    {
        btnShowNotice.onClick.AddListener(ShowNotice);
    }

    public void Init(Sprite _sprite, CountDownTime _countDownTime)
    {

        // A null sprite keeps whatever image the button already has.
        if (_sprite != null)
        {
            btnShowNotice.image.sprite = _sprite;
        }

        countDownTime = _countDownTime;
        StartCoroutine(CountDown());
    }

    private void ShowNotice()
    {
        // The icon is removed only when ShowNotice reports success; otherwise it stays and can be
        // clicked again.
        if (NoticeManager.Instance.ShowNotice(type))
        {
            NoticeManager.Instance.isShowIconNotice[type] = false;
            CloseIconNotice();
        }
    }

    /// <summary>
    /// 关闭图标
    /// </summary>
    private void CloseIconNotice()
    {
        Destroy(this.gameObject);
    }

    public void SetTime(float _time)
    {
        countDownTime.Timer = _time;
        // Each field is cast to int and padded to two digits, so whole hours, minutes and seconds
        // show as 01:05:09 rather than 1:5:9.
        txtCountDown.text = string.Format("{0:d2}:{1:d2}:{2:d2}", (int)countDownTime.HourTimer,
                                                                    (int)countDownTime.MinuteTimer,
                                                                    (int)countDownTime.SecondTimer);
    }

    IEnumerator CountDown()
    {
        // Each pass subtracts one frame's deltaTime and then waits one second; the loop stops once
        // Timer drops below zero.
        do
        {
            countDownTime.Timer -= Time.deltaTime;
            SetTime(countDownTime.Timer);
            yield return new WaitForSeconds(1f);
        } while (countDownTime.Timer >= 0);
    }

}
