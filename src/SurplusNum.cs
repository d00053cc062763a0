/*
 * Shows the remaining bullet count, starting at 10. ReNum subtracts its argument and redraws the
 * label, and at zero or below it hides the joystick object and asks TargetScore to settle the
 * level three seconds later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SurplusNum : MonoBehaviour
{
    //子弹数量
    private int _num = 10;

    private Text m_Text;

    private TargetScore _target;

    private GameObject _etcCol;

    // Use this for initialization
    void Start()
    {
        _target = GameObject.Find("TargetScore").transform.GetChild(0).GetComponent<TargetScore>();
        _etcCol = GameObject.Find("New Joystick");
        m_Text = GetComponent<Text>();
        // Subtracting zero just draws the starting count.
        ReNum(0);
    }

    public void ReNum(int i)
    {
        m_Text.text = "剩余子弹数:" + (_num -= i);
        //判断 子弹小于零==> 关闭按钮 ==>显示 未获得两颗星程序
        if (_num <= 0)
        {
            StartCoroutine(Wait());
        }
    }
    private IEnumerator Wait()
    {
        _etcCol.SetActive(false);
        yield return new WaitForSeconds(3);
        _target.DisStar();
    }

}
