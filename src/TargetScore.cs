/*
 * Drives the score progress bar and the three star thresholds. Each frame it copies the Score
 * component's value, tweens the bar fill toward score divided by the third threshold, lights stars
 * in order as thresholds are passed and shows the next unmet threshold. Reaching the third
 * threshold, or a DisStar call, starts a single settlement that shows the NextLevel panel with the
 * star count after two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 目标分数控制脚本
/// </summary>
public class TargetScore : MonoBehaviour
{
    #region 字段
    //目标分数
    public float _oneScore;
    public float _twoScore;
    public float _threeScore;
    //存储星星位置
    private float _onePos;
    private float _twoPos;
    //储存当前分数
    private float _nowScore;
    //接收分数脚本
    private Score _score;

    //星星
    public Image _starOne;
    public Image _starTwo;
    public Image _starThree;
    //目标分数
    public Text _targetScore;
    //过程图片
    private Image m_RateOfProgress;

    //存章节界面所需要的星星数量
    private int _starNum;
    //过关界面监测脚本
    private NextLevel _closeAnAccount;
    #endregion
    private bool isClose = true;
    #region 生命周期

    private void Start()
    {
        _closeAnAccount = GameObject.Find("CloseAnAccount").GetComponent<NextLevel>();
        _score = GameObject.Find("Score").GetComponent<Score>();
        _nowScore = _score._toNumber;
        m_RateOfProgress = GetComponent<Image>();
        m_RateOfProgress.fillAmount = 0;
    }

    private void Update()
    {
        ChangeScore();
        CheckTargetScore();

        // Wait clears isClose before its first yield, so only one settlement starts even though
        // Update runs every frame.
        if (_nowScore >= _threeScore && isClose)
        {
            StartCoroutine(Wait());
        }
    }

    #endregion

    #region 方法
    public void InitPos()
    {
        //得到星星位置
        _onePos = _oneScore / _threeScore * m_RateOfProgress.rectTransform.sizeDelta.x;
        _twoPos = _twoScore / _threeScore * m_RateOfProgress.rectTransform.sizeDelta.x;

        //初始化星星位置
        StarPos(_starOne, _onePos);
        StarPos(_starTwo, _twoPos);
        StarPos(_starThree, m_RateOfProgress.rectTransform.sizeDelta.x);
    }

    /// <summary>
    /// 当玩家得分时显示满屏蓝条程度
    /// </summary>
    private void ChangeScore()
    {
        if (_score._toNumber != _nowScore)
        {
            //转换分数，获取蓝条长度
            _nowScore = _score._toNumber;
            // Fill is a 0 to 1 ratio animated over one second, so a score of 150 against 300 fills
            // half.
            m_RateOfProgress.DOFillAmount(_nowScore / _threeScore, 1);
        }
        //检查分数对星星的激活
        CheckStar(_oneScore, _starOne.gameObject, 0);
        CheckStar(_twoScore, _starTwo.gameObject, 1);
        CheckStar(_threeScore, _starThree.gameObject, 2);
    }

    /// <summary>
    /// 为星星定位置
    /// </summary>
    private void StarPos(Image img, float posX)
    {
        img.rectTransform.anchoredPosition = new Vector2(posX, img.rectTransform.anchoredPosition.y);
    }

    /// <summary>
    /// 星星豁亮检测
    /// </summary>
    private void CheckStar(float targetScore, GameObject star, float num)
    {
        // The _starNum == num test makes stars light one at a time in order. All three checks run
        // in the same frame, so a jump from 0 to 300 with thresholds 100/200/300 lights all three
        // at once, each only once.
        if (_nowScore >= targetScore && _starNum == num)
        {
            //大小变化
            star.transform.DOScale(1.2f, 0.5f).SetLoops(2, LoopType.Yoyo);
            //确认每次判断，确保不会爆炸性放大
            _starNum++;
        }
    }
    /// <summary>
    /// 检查当前目标分数未几星是哪一个值
    /// </summary>
    private void CheckTargetScore()
    {
        // After the third star _starNum is 3, no case matches, and the label keeps the third
        // threshold.
        switch (_starNum)
        {
            case 0:
                _targetScore.text = _oneScore + "/";
                break;
            case 1:
                _targetScore.text = _twoScore + "/";
                break;
            case 2:
                _targetScore.text = _threeScore + "/";
                break;
        }
    }

    /// <summary>
    /// 用于敌人没被消灭干净
    /// </summary>
    public void DisStar()
    {
        //已经在结算就不再结算
        if (isClose)
        {
            StartCoroutine(Wait());
        }

    }
    private IEnumerator Wait()
    {
        isClose = false;
        yield return new WaitForSeconds(2);
        //发子弹或敌人被击杀完

        _closeAnAccount.transform.localScale = Vector3.one;
        //传递有多少星星
        _closeAnAccount._starNum = _starNum;
        _closeAnAccount.StartDis();
    }

    #endregion
}
