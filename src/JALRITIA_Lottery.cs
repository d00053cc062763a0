/*
 * Runs a lottery panel: the lottery button starts a coroutine that flicks through random sprites,
 * slowing down in three stages, then draws a random item index and shows the hint panel. The hint
 * button hands over the item and closes; isBegin is shared state that blocks a second spin and
 * closing while a spin runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
//抽奖 功能
public class JALRITIA_Lottery : MonoBehaviour
{
    [HeaderAttribute("以下为控件")]
    [TooltipAttribute("抽奖的按钮")]
    public Button LotteryBtn;
    [TooltipAttribute("物品的图片")]
    public Image ItemIma;
    [TooltipAttribute("物品的描述")]
    public Text ExplainText;
    [TooltipAttribute("关闭界面的按钮")]
    public Button BackBtn;
    [TooltipAttribute("提示领取UI")]
    public GameObject HintUI;
    [TooltipAttribute("提示领取Btn")]
    public Button HintBtn;
    [TooltipAttribute("提示领取Text")]
    public Text HintText;

    [HeaderAttribute("以下为需要添加的资源")]
    [TooltipAttribute("物品的闪图")]
    public Sprite[] ItemSprite;
    [TooltipAttribute("物品的描述")]
    [Multiline]
    public string ExplainStr;
    [TooltipAttribute("获得物品的提示")]
    [Multiline]
    public string HintStr;

    [HeaderAttribute("以下为设定")]
    [TooltipAttribute("图片闪动的时间")]
    public float ChangeAllTime;
    /// <summary>
    /// Seconds between flicks in the first, second and third stage of the spin.
    /// </summary>
    [TooltipAttribute("图片闪动的三个频率(1/3,3/5)")]
    public float[] showItem = new float[3] { 0.05f, 0.1f, 0.3f };
    bool isBegin;
    /// <summary>
    /// Running total of the waits requested by ShowItem, not measured time, reset to zero at each
    /// spin start.
    /// </summary>
    float nowTime;

    string TAG = "JALRITIA_Lottery: ";

    private int GetItemId;//获得物品的ID

    void Start()
    {
        LotteryBtn.onClick.AddListener(() =>
        {
            BeginLotteryBtnClick();
        });

        BackBtn.onClick.AddListener(() =>
        {
            Close();
        });

        HintBtn.onClick.AddListener(() =>
        {
            GetItem();
            Close();
        });

        HintUI.SetActive(false);
        ExplainText.text = ExplainStr;
    }

    IEnumerator ShowItem()
    {
        Debug.Log(TAG + " ShowItem Begin " + ChangeAllTime);
        while (true)
        {
            int showTimeType = 0;       //线判断 播放频率为 0
            ItemIma.sprite = ItemSprite[UnityEngine.Random.Range(0, ItemSprite.Length)];
            // Stages switch after one third and three fifths of ChangeAllTime; e.g. with 3 s,
            // flicks come every 0.05 s until 1 s, every 0.1 s until 1.8 s, then every 0.3 s.
            if (nowTime > ChangeAllTime / 3)
            {
                showTimeType = 1;
            }
            if (nowTime > (ChangeAllTime / 5) * 3)
            {
                showTimeType = 2;
            }
            yield return new WaitForSeconds(showItem[showTimeType]);
            nowTime += showItem[showTimeType];
            if (nowTime >= ChangeAllTime)
            {
                break;
            }
        }

        isBegin = false;
        // The prize is a separate random draw, so it need not match the last sprite on screen.
        GetItemId = UnityEngine.Random.Range(0, ItemSprite.Length);
        HintUI.SetActive(true);
        // The item index is appended to HintStr, e.g. "HintStr 2".
        HintText.text = HintStr + " " + GetItemId;
    }


    /// <summary>
    /// 抽奖按钮启动 事件
    /// </summary>
    private void BeginLotteryBtnClick()
    {
        // 抽奖中再点无效，每次抽奖从头计时
        if (isBegin)
        {
            return;
        }
        Debug.LogError(TAG + "这里需要调用支付");
        isBegin = true;
        nowTime = 0;
        StartCoroutine(ShowItem());
    }

    /// <summary>
    /// 获得物品
    /// </summary>
    private void GetItem()
    {
        Debug.Log(TAG + " 获得物品ID：" + GetItemId);

        Debug.LogError(TAG + "这里需要给物品");
    }

    private void Close()
    {
        // Closing is refused while a spin is running, so the coroutine is never cut off by
        // destroying the panel.
        if (isBegin)
        {
            return;
        }
        Debug.Log(TAG + " Close");
        Destroy(this.gameObject);
    }

}
