/*
 * Shows a notice popup that moves through NoticeState values: an initial random text, a second
 * random text, then gift states with a purchase button. Awake renders the initial state, so IsGift
 * or IsHuaWei called later switches and redraws it. Clicking in a gift state sends message "90"
 * through GalveLia with OnGetButtonClick as the success path and Close as the other path; the
 * success path runs callSucceedBack, the close button runs callFailBack, and each path destroys
 * the popup.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class JALRITIA_NoticeUI : MonoBehaviour
{
    [HeaderAttribute("以下为需要导入资源")]
    [HeaderAttribute("公告显示的文本(随机)")]
    public string[] NoticeStr;
    [HeaderAttribute("按钮的图片-0下一页-1领取-2购买")]
    public Sprite[] ClickBtnIma = new Sprite[3];


    [HeaderAttribute("以下基本不动")]
    public Text NoticeText;
    public Text JiFeiText;
    public Text hwJiFeiText;
    public Button ClickBtn;
    public Button CloseBtn;
    public Button WBtn;
    public Image GiftIma;

    /// <summary>
    /// 公告的类型
    /// </summary>
    public NoticeType type;
    /// <summary>
    /// callback回调函数
    /// </summary>
    public Callback callSucceedBack;
    public Callback callFailBack;

    /// <summary>
    /// 公告管理
    /// </summary>
    public NoticeManager noticeManager;

    /// <summary>
    /// Current state; OnClickBtn changes it and UpdateHUD draws the UI from it.
    /// </summary>
    NoticeState flag;
    /// <summary>
    /// Index of the initial text, kept so the next text can avoid repeating it.
    /// </summary>
    int iBeforNoticeText;
    int iNoticeText;

    string TAG = "NoticeUI";

    private void Awake()
    {
        gameObject.SetActive(true);
        ClickBtn.onClick.AddListener(OnClickBtn);
        CloseBtn.onClick.AddListener(OnCloseBtnClick);
        WBtn.onClick.AddListener(() =>
        {
            // Sends the same purchase request as the main button in gift states; its fail path
            // closes without calling callFailBack.
            GalveLia.Instance.u3dToJava_msg("90", OnGetButtonClick, Close);
        });

        flag = NoticeState.NoticeInit;
        hwJiFeiText.gameObject.SetActive(false);//专享礼包控制文本
        UpdateHUD();
    }

    void Start()
    {

    }

    /// <summary>
    /// 开启专享礼包
    /// </summary>
    public void IsGift()
    {
        flag = NoticeState.Gift;
        UpdateHUD();
    }

    public void IsHuaWei()
    {
        flag = NoticeState.HW;
        UpdateHUD();
    }

    /// <summary>
    /// 设置回调函数
    /// </summary>
    /// <param name="succeedBack"></param>
    /// <param name="failBack"></param>
    public void SetCallBack(Callback succeedBack, Callback failBack)
    {
        callSucceedBack = succeedBack;
        // A null failBack leaves any earlier fail callback in place instead of clearing it.
        if (failBack != null)
        {
            callFailBack = failBack;
        }
    }

    /// <summary>
    ///  标签控制函数
    /// </summary>
    private void UpdateHUD()
    {

        switch (flag)
        {
            case NoticeState.NoticeInit:
                //初始显示
                iBeforNoticeText = UnityEngine.Random.Range(0, NoticeStr.Length);
                NoticeText.text = NoticeStr[iBeforNoticeText];      //随机 初始文本
                ClickBtn.image.sprite = ClickBtnIma[0];         //设定按钮标签
                SetGift(false);
                break;
            case NoticeState.NoticeEnd:
                // Draws again until the index differs from the initial one; the Length check stops
                // the loop from spinning forever when there is only one text.
                do
                {
                    //禁止重复显示统一句用语
                    iNoticeText = UnityEngine.Random.Range(0, NoticeStr.Length);
                } while (iNoticeText == iBeforNoticeText && NoticeStr.Length > 1);
                NoticeText.text = NoticeStr[iNoticeText];      //随机 初始文本
                ClickBtn.image.sprite = ClickBtnIma[0];         //设定按钮标签
                SetGift(false);
                break;
            case NoticeState.Gift:
                // 首次礼包
                ClickBtn.image.sprite = ClickBtnIma[1];               //设定按钮标签
                SetGift(true);
                break;
            case NoticeState.HW:
                //首次礼包
                ClickBtn.image.sprite = ClickBtnIma[2];                 //设定按钮标签
                SetGift(true);
                // Runs after SetGift(true), which just showed JiFeiText, so the HW state swaps it
                // for hwJiFeiText.
                JiFeiText.gameObject.SetActive(false);              //配置文本尾标签
                hwJiFeiText.gameObject.SetActive(true);
                WBtn.interactable = false;
                break;
            default:
                Debug.LogWarning(TAG + " flag 出错，请检查代码 " + flag);
                break;
        }
    }

    /// <summary>
    /// 点击按钮的启动切换函数
    /// </summary>
    private void OnClickBtn()
    {
        switch (flag)
        {
            case NoticeState.NoticeInit:
            case NoticeState.NoticeEnd:
                // Moves to the next NoticeState value, so the order of that enum decides which
                // state follows each text page.
                flag = flag + 1;
                break;
            case NoticeState.Gift:      //支付
            case NoticeState.HW:
                GalveLia.Instance.u3dToJava_msg("90", OnGetButtonClick, Close);
                break;
            default:
                Debug.LogWarning(TAG + " flag 出错，请检查代码 " + flag);
                break;
        }

        // Runs after every click, including the gift cases where flag is unchanged, so the gift
        // layout is drawn again.
        UpdateHUD();
    }

    private void OnGetButtonClick()
    {
        if (callSucceedBack != null)
        {
            /// 点击领取执行
            callSucceedBack();
        }
        Close();
    }

    private void OnCloseBtnClick()
    {
        if (callFailBack != null)
        {
            /// 点击关闭执行
            callFailBack();
        }
        Close();
    }

    void Close()
    {
        Destroy(this.gameObject);
    }


    /// <summary>
    /// 开启专享礼包
    /// </summary>
    private void SetGift(bool show)
    {
        // Gift mode hides the notice text and shows the close and W buttons, the gift image and
        // JiFeiText; text mode does the reverse.
        NoticeText.gameObject.SetActive(!show);
        CloseBtn.gameObject.SetActive(show);
        WBtn.gameObject.SetActive(show);
        GiftIma.gameObject.SetActive(show);
        JiFeiText.gameObject.SetActive(show);
    }

}
