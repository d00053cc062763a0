/*
 * Connects the game to the Android host activity for startup parameters, purchases, exit and
 * recommendation slots. Outgoing calls go through SendMsgToAndroid, which invokes a method of that
 * name on the current activity. Answers come back through the public javaToU3d_ methods, which
 * store string flags or fire the purchase callbacks held in static fields. Start requests the
 * parameters and then initializes NoticeManager and PopManager through JALRITIA_Manager. When
 * isShenHeBao is not "0", startup and exit skip the Android side; when it is "1", purchases
 * succeed locally.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class GalveLia : MonoBehaviour
{
    private string TAG = "GalveLia";

    //神惠宝参数
    public string isShenHeBao = "0";
    //是否显示商场参数
    public string isShowShop = "0";
    //是否显示礼包参数
    public string isShowNotice = "0";
    //是否显示广告参数
    public string isShowAD = "0";
    //是否显示排行榜
    public string isShowNT = "0";

    public bool isShowLog = true;

    /// <summary>
    /// The single persistent instance; a second copy destroys its own GameObject in Awake.
    /// </summary>
    public static GalveLia Instance = null;
    //追加图片地址
    public List<string> ImaUrl { get; private set; }

    /// <summary>
    /// Set true at once when isShenHeBao is not "0", or otherwise by javaToU3d_InitEnd.
    /// </summary>
    public bool isInit { get; private set; }

    /// <summary>
    /// Set by a successful purchase of code "0", "1" or "2". Once the daily limit is reached,
    /// NoticeManager then shows the discount notice instead of refusing.
    /// </summary>
    public bool isBuy = false;

    private bool isSetUrl = false;

    //购买成功回调
    static Callback PaySuccessCallback;
    //未弹出支付界面回调（没网/不足……）
    static Callback NoPaySdkCallback;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }

        isBuy = false;
        isInit = false;

        ImaUrl = new List<string>();
    }


    void Start()
    {
        u3dToJava_initQuest();

        JALRITIA_Manager.InitManager();
    }
    /// <summary>
    /// 初始化参数
    /// </summary>
    public void u3dToJava_initQuest()
    {
        Debug.Log(TAG + " u3dToJava_initQuest =JALRITIA= 游戏层初始化");
        //通过神惠宝参数判断是否走后端获取的参数
        //如果为神惠宝则不走后台参数，如果不是神惠宝参数才去获取后台参数
        if (isShenHeBao != "0")
        {
            isInit = true;
            return;
        }

        SendMsgToAndroid("u3dToJava_initQuest");
    }

    /// <summary>
    /// 计费点
    /// </summary>
    /// <param name="str"></param>
    /// <param name="success"></param>
    /// <param name="fail"></param>
    public void u3dToJava_msg(string str, Callback success, Callback fail)
    {
        Debug.Log(TAG + " u3dToJava_msg == " + str);

        // Codes "0", "1" and "2" wrap success so isBuy is set before it runs. Other codes, such as
        // "90" from JALRITIA_LimitTime, pass success through unchanged.
        if (str == "0" || str == "1" || str == "2")
        {
            PaySuccessCallback = delegate ()
            {
                isBuy = true;
                success();
            };
        }
        else
        {
            PaySuccessCallback = success;
        }

        NoPaySdkCallback = fail;
        //如果神惠宝为 1 则取消计费点
        if (isShenHeBao == "1")
        {
            Debug.Log(TAG + " is ShenHeBao.");
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }
            return;
        }

        SendMsgToAndroid("u3dToJava_msg", str);
    }

    /// <summary>
    /// 是否退出游戏
    /// </summary>
    public void u3dToJava_exit(Callback showNoticeSuccess, Callback showNoticeFail = null)
    {
        Debug.Log(TAG + " u3dToJava_exit");
        // With notices enabled, the exit path shows a notice and neither quits nor calls Android.
        if (isShowNotice != "0")
        {
            JALRITIA_Manager.ShowNotice();
        }
        else
        {
            //如果神惠宝参数不为 0 则不走Java,直接退出游戏
            if (isShenHeBao != "0")
            {
                Application.Quit();
                return;
            }

            SendMsgToAndroid("u3dToJava_exit");
        }
    }

    /// <summary>
    /// 推荐位接口
    /// </summary>
    /// <param name="id"></param>
    public void u3dToJava_showUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_showUrl " + id);

        SendMsgToAndroid("u3dToJava_showUrl",id);
    }

    public void u3dToJava_clickUrl(string id)
    {
        Debug.Log(TAG + "u3dToJava_clickUrl " + id);

        SendMsgToAndroid("u3dToJava_clickUrl", id);
    }

    /// <summary>
    /// 初始化推荐位地址
    /// </summary>
    /// <param name="str"></param>
    public void javaToU3d_setUrl(string str = "")
    {
        Debug.Log(TAG + "javaToU3d_setUrl " + str);
        SetUrl(str);
    }

    public void javaToU3d_back(string str)
    {
        Debug.Log(TAG + " javaToU3d_back == " + str);

        // Only "Fail" or "fail" counts as failure; any other string, including an empty one, runs
        // the success callback.
        if (str == "Fail" || str == "fail")
        {
            if (NoPaySdkCallback != null)
            {
                NoPaySdkCallback();
            }
        }
        else
        {
            if (PaySuccessCallback != null)
            {
                PaySuccessCallback();
            }                
        }
    }

    public void javaToU3d_isShowNotice(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowNotice == " + str);
        isShowNotice = str;
    }

    public void javaToU3d_isShowShop(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShowShop == " + str);
        isShowShop = str;
    }

    public void javaToU3d_isShenHeBao(string str)
    {
        Debug.Log(TAG + " javaToU3d_isShenHeBao == " + str);
        isShenHeBao = str;
    }
    public void javaToU3d_isShowAD(string str)
    {
        Debug.Log(TAG + "javaToU3d_haveisShowAD == " + str);
        isShowAD = str;
    }

    public void javaToU3d_isShowLog(string str)
    {
        Debug.Log(TAG + "javaToU3d_isShowLog == " + str);
        // Any value other than "0" keeps logging on; the setting takes effect only when
        // javaToU3d_InitEnd runs.
        isShowLog = (str != "0");
    }

    public void javaToU3d_InitEnd()
    {
        Debug.Log(TAG + "javaToU3d_InitEnd");
        Debug.logger.logEnabled = isShowLog;
        isInit = true;
    }

    public void javaToU3d_GetGold(string str)
    {
        Debug.Log(TAG + " javaToU3d_GetGold == " + str);

        // Maps reward codes to gold: "0" gives 100, "1" 600, "2" 1200 and "3" 2500. Any other
        // string broadcasts nothing.
        switch (str)
        {
            case "0":
                EventCenter.Broadcast(M_EventType.AddGold, 100);
                break;
            case "1":
                EventCenter.Broadcast(M_EventType.AddGold, 600);
                break;
            case "2":
                EventCenter.Broadcast(M_EventType.AddGold, 1200);
                break;
            case "3":
                EventCenter.Broadcast(M_EventType.AddGold, 2500);
                break;
        }
    }
    //获取推荐位地址
    public void SetUrl(string str)
    {
        Debug.Log(TAG + "开始传入URL");
        // Example: "a||b|" adds "a" and "b". Segments are appended to ImaUrl without clearing
        // earlier ones, so repeated calls accumulate.
        string[] tempStr = str.Split(new char[] { '|' });

        if (tempStr == null)
        {
            return;
        }

        for (int i = 0; i < tempStr.Length; ++i)
        {
            if (tempStr[i] != null && tempStr[i] != string.Empty)
            {
                Debug.Log(TAG + " 传入URL为 " + tempStr[i]);
                ImaUrl.Add(tempStr[i]);
            }
        }
        isSetUrl = true;
    }

    /// <summary>
    /// UnityToJava
    /// </summary>
    void SendMsgToAndroid(string methodName,string msg = null)
    {
        Debug.Log(TAG + " " + methodName + " and msg is " + msg);
        // Both Java references are disposed after the call. A null msg selects the no-argument
        // Java method; otherwise one string argument is passed.
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                if (msg == null)
                {
                    jo.Call(methodName);
                }
                else
                {
                    jo.Call(methodName, msg);
                }
            }
        }
    }
}
