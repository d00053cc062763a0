/*
 * Runs the plan-select menu: the teaching level, two stage buttons whose lock state comes from the
 * "Lock" PlayerPrefs value, and an honor run that opens only in an evening time window. Awake
 * wires the buttons and hides the panel. Each later enable refreshes the locks and borrows Main's
 * Init and Move through UIInit and UIMove to snap and slide in this panel's own four objects. Back
 * swaps back to the main panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using System;

public class SelectPlan : MonoBehaviour
{
    public GameObject _up;
    public GameObject _down;
    public GameObject _setting;
    public GameObject _back;

    //主界面
    public GameObject _main;
    //教学
    public Button _teach;
    //第一关
    public Button _one;
    //第二关
    public Button _two;
    //荣誉跑酷
    public Button _honor;
    [Header("0为解锁，1为锁定")]
    public Sprite[] _oneLock;
    [Header("0为解锁，1为锁定")]
    public Sprite[] _twoLock;
    [Header("0为解锁，1为锁定")]
    public Sprite[] _honorLock;


    private LevelNature _nature;
    void Awake()
    {

        _nature = GameObject.Find("Nature").GetComponent<LevelNature>();
        _setting.GetComponent<Button>().onClick.AddListener(delegate ()
        {
            EventCenter.Broadcast(M_EventType.Setting);
        });
        _back.GetComponent<Button>().onClick.AddListener(Back);
        _teach.GetComponent<Button>().onClick.AddListener(Teach);
        _one.onClick.AddListener(delegate ()
        {
            // The stage number and this panel are sent with SelectLevel; the listener decides what
            // to open.
            EventCenter.Broadcast<int, GameObject>(M_EventType.SelectLevel, 1, this.gameObject);
        });
        _two.onClick.AddListener(delegate ()
        {
            EventCenter.Broadcast<int, GameObject>(M_EventType.SelectLevel, 2, this.gameObject);
        });
        _honor.onClick.AddListener(Honor);
        // Runs after the listeners are added, so the panel starts hidden and each later activation
        // runs OnEnable.
        this.gameObject.SetActive(false);
        //初始化解锁值
        if (!PlayerPrefs.HasKey("Lock"))
        {
            PlayerPrefs.SetInt("Lock", 1);
        }
    }
    private void FixedUpdate()
    {
        // Checked every physics step against local time, so the button opens and closes on its own
        // while the menu is shown.
        if (CheckNowTime())
        {
            _honor.GetComponent<Image>().sprite = _honorLock[0];
            _honor.interactable = true;
        }
        else
        {
            _honor.GetComponent<Image>().sprite = _honorLock[1];
            _honor.interactable = false;
        }
    }
    void OnEnable()
    {
        LockCheck();
        //初始化位置
        EventCenter.Broadcast(M_EventType.UIInit, _setting, _back, _up, _down);
        //移动UI到指定位置
        EventCenter.Broadcast(M_EventType.UIMove, _setting,_back, _up, _down);
        EventCenter.Broadcast(M_EventType.UIFunctionMove);
        EventCenter.Broadcast(M_EventType.OpenMessage);
    }
    private void Back()
    {
        _main.SetActive(true);
        this.gameObject.SetActive(false);
    }
    private void Teach()
    {
        _nature.LoadLevel(0, 0, 0, 0);
    }
    private void Honor()
    {
        Globe.nextSceneName = "Honor";
        SceneManager.LoadScene("Loading");
    }

    //解锁设置
    private void LockCheck()
    {
        if(PlayerPrefs.HasKey("Lock"))
        {
            // Values other than 1 and 2 leave both buttons as they were. In each sprite array,
            // index 0 is unlocked and 1 is locked.
            switch(PlayerPrefs.GetInt("Lock"))
            {
                case 1:
                    _one.GetComponent<Image>().sprite = _oneLock[0];
                    _one.interactable = true;
                    _two.GetComponent<Image>().sprite = _twoLock[1];
                    _two.interactable = false;
                break;
                case 2:
                    _one.GetComponent<Image>().sprite = _oneLock[0];
                    _one.interactable = true;
                    _two.GetComponent<Image>().sprite = _twoLock[0];
                    _two.interactable = true;
                break;
            }
        }
        else
        {
             _one.GetComponent<Image>().sprite = _oneLock[1];
            _one.interactable = false;
            _two.GetComponent<Image>().sprite = _twoLock[1];
            _two.interactable = false;
        }
    }

    /// <summary>
    /// 检查时间是否可以进入
    /// </summary>
    /// <returns>true：可以进，false：不可以进</returns>
    private bool CheckNowTime()
    {
        // Hours 19 through 21 pass, so 21:59 is open and 22:00 is closed.
        if(DateTime.Now.Hour>=19)
        {
            if(DateTime.Now.Hour<=21)
            {
                return true;
            }
        }
        return false;
    }
}
