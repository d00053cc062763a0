/*
 * Serializable hours/minutes/seconds countdown whose Timer property converts to and from total
 * seconds.
 */
using UnityEngine;

[System.Serializable]
public class CountDownTime
{
    [Tooltip("倒计时-时")]
    public float HourTimer;
    
    [Tooltip("倒计时-分")]
    public float MinuteTimer;

    [Tooltip("倒计时-秒")]
    public float SecondTimer;

    [HideInInspector]
    public float Timer {

        get
        {
            return HourTimer * 3600 + MinuteTimer * 60 + SecondTimer;
        }
        // The setter splits total seconds and drops fractions: 3725 gives 1 h, 2 min, 5 s, and
        // hours are not wrapped.
        set
        {
            SecondTimer = (int)(value % 60) % 60;
            MinuteTimer = (int)(value / 60) % 60;
            HourTimer = (int)(value / 3600);
        }
    }
}
