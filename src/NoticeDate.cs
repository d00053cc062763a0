/*
 * Serializable pairing of a name with a CountDownTime, editable in the Inspector.
 */
using UnityEngine;

[System.Serializable]
public class NoticeDate
{
    public CountDownTime countDownTime;
    public string name;
}
