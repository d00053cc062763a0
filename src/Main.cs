/*
 * Runs the main menu panel. Its two card images and its settings and exit buttons snap to
 * off-screen start positions, then slide in with DOTween each time the panel is enabled. Init and
 * Move take the four objects as parameters and are also registered on the UIInit and UIMove
 * events, so another panel can broadcast its own four objects and get the same snap-then-slide
 * motion. Awake places everything before the first OnEnable starts the tweens, and disabling the
 * panel snaps it back so the next enable animates again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class Main : MonoBehaviour
{
    //上下的牌位置
    //Up为上面位置，Down为下面位置
    public GameObject _up;
    public GameObject _down;
    //退出键的位置
    public GameObject _exit;
    //设置键的位置
    public GameObject _setting;
    public GameObject _selectPlan;

    private Button _settingBtn;
    private Button _exitBtn;
    public Button _start;

    void Awake()
    {
        //初始化
        _settingBtn = _setting.GetComponent<Button>();
        _exitBtn = _exit.GetComponent<Button>();
        //加监听
        _settingBtn.onClick.AddListener(delegate ()
        {
            EventCenter.Broadcast(M_EventType.Setting);
        });
        _exitBtn.onClick.AddListener(Exit);
        _start.onClick.AddListener(Select);
        Init(_setting, _exit, _up, _down);

        // While this object exists, any panel that broadcasts UIInit or UIMove moves its own
        // objects through these two methods.
        EventCenter.AddListener<GameObject, GameObject, GameObject, GameObject>(M_EventType.UIInit, Init);
        EventCenter.AddListener<GameObject, GameObject, GameObject, GameObject>(M_EventType.UIMove, Move);
    }

    void OnEnable()
    {
        Move(_setting, _exit, _up, _down);
        EventCenter.Broadcast(M_EventType.UIFunctionClose);
        EventCenter.Broadcast(M_EventType.CloseMessage);
    }

    private void OnDisable()
    {
        Init(_setting, _exit, _up, _down);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<GameObject, GameObject, GameObject, GameObject>(M_EventType.UIInit, Init);
        EventCenter.RemoveListener<GameObject, GameObject, GameObject, GameObject>(M_EventType.UIMove, Move);
    }
    /// <summary>
    /// 初始化位置
    /// </summary>
    /// <param name="_setting">设置按键</param>
    /// <param name="_exit">退出按键</param>
    /// <param name="_up">上方按键</param>
    /// <param name="_down">下方按键</param>
    public void Init(GameObject _setting, GameObject _exit, GameObject _up, GameObject _down)
    {
       //设置初始位置时，先杀死所有动作，再改变位置，防止报错

       _up.transform.DOKill(false);
       _down.transform.DOKill(false);
       _exit.transform.DOKill(false);
       _setting.transform.DOKill(false);

        _up.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 85.5f);
        _down.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -47f);
        _exit.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(1200f, 460f);
        _setting.gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(-1200f, 460f);
    }
    /// <summary>
    /// 方形按键移动
    /// </summary>
    /// <param name="_setting"></param>
    /// <param name="_exit"></param>
    /// <param name="_up"></param>
    /// <param name="_down"></param>
    public void Move(GameObject _setting, GameObject _exit, GameObject _up, GameObject _down)
    {
        // Each target mirrors its start. Settings goes from x -1200 to -850 and exit from 1200 to
        // 850 in 0.5 s. The upper card goes from y 85.5 to -85.5 and the lower from -47 to 47 in
        // 0.7 s, overshooting slightly with OutBack.
        _setting.gameObject.GetComponent<RectTransform>().DOAnchorPosX(-850, 0.5f, false);
        _exit.gameObject.GetComponent<RectTransform>().DOAnchorPosX(850, 0.5f, false);
        _up.GetComponent<RectTransform>().DOAnchorPosY(-85.5f, 0.7f, false).SetEase(Ease.OutBack);
        _down.GetComponent<RectTransform>().DOAnchorPosY(47f, 0.7f, false).SetEase(Ease.OutBack);
    }

    private void Exit()
    {
        GalveLia.Instance.u3dToJava_exit(null, null);
    }

    private void Select()
    {
        _selectPlan.SetActive(true);
        // Deactivating this panel also runs OnDisable, which resets its objects for the next time
        // it is shown.
        gameObject.SetActive(false);
    }
}
