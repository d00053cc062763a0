/*
 * Gift-notice panel. The buy and W buttons both request a purchase through GalveLia using
 * ToAndroid as the code, and the close button turns the notice into an icon through NoticeManager.
 * Purchase results go to the NoticeBasi component on the same GameObject, after which the panel
 * destroys itself. NoticeManager assigns type after instantiating the prefab.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 基本公告
/// </summary>
public class NoticeHUD : MonoBehaviour
{
    private string TAG = "NoticeBasiHUD";

    [Header("以下基本不动")]
    public Button btnBuy;

    public Button btnClose;

    public Button btnW;

    public GameObject goPrice;

    public GameObject goJiFei;

    [Header("小礼包显示倒计时")]
    public CountDownTime countDownTime;

    [Header("小礼包的图标")]
    public Sprite spNoticeIcon;

    [HideInInspector]
    public int type;

    [HideInInspector]
    public NoticeBasi noticeBasi;
    [Header("安卓层参数")]
    public string ToAndroid;

    void Awake()
    {
        gameObject.SetActive(true);
        if (GetComponent<NoticeBasi>() == null)
        {
            Debug.LogError(TAG + " 未添加基本逻辑脚本");
        }
        else
        {
            noticeBasi = GetComponent<NoticeBasi>();
        }

        btnBuy.onClick.AddListener(OnBuyClick);

        btnClose.onClick.AddListener(OnCloseClick);
        btnW.onClick.AddListener(OnBuyClick);
    }

    void Start()
    {
        UpdateHUD();
    }

    //UI相关
    void UpdateHUD()
    {
        if (GalveLia.Instance == null)
        {
            Debug.Log(TAG + " 无 GalveLia 控件");
            return;
        }
        // isShowNotice "1" shows the price and "2" the charge info; any other value hides both.
        goPrice.SetActive(GalveLia.Instance.isShowNotice == "1");

        goJiFei.SetActive(GalveLia.Instance.isShowNotice == "2");

    }

    void OnBuyClick()
    {
        if (GetComponent<NoticeBasi>() != null && GalveLia.Instance != null)
        {
            // On success, codes "0", "1" or "2" set GalveLia.isBuy, which later lets NoticeManager
            // show the discount notice beyond the daily limit.
            GalveLia.Instance.u3dToJava_msg(ToAndroid, OnBuySuccessCallBack, OnBuyFailCallBack);
        }
    }

    void OnBuySuccessCallBack()
    {
        Debug.Log(TAG + "购买成功");
        noticeBasi.SuccessCallBack();
        CloseNotice();
    }

    void OnBuyFailCallBack()
    {
        Debug.Log(TAG + "购买失败");
        noticeBasi.FailCallBack();
        CloseNotice();
    }

    void OnCloseClick()
    {
        if (NoticeManager.Instance != null)
        {
            // A discount notice has type -2, which AddIconNotice rejects, so closing it adds no
            // icon.
            NoticeManager.Instance.AddIconNotice(type);
        }
        CloseNotice();
    }

    void CloseNotice()
    {
        Destroy(gameObject);
    }

}
