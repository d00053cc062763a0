/*
 * Plays the hit banner. Three bars, each the parent of a _tips text with a matching _getScore
 * text, slide in one second apart with a sound, then drift and fade. Headshot and HitTheBody stop
 * running coroutines and tweens, reset the bars, fill in the texts and start Wait. ScoreRecord,
 * fed by the Score broadcast, splits a score into three random parts shown on the bars. The
 * listener is removed on destroy.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//打靶游戏时出现的字体效果
public class HitAHint : MonoBehaviour
{
    public Text[] _tips;
    public Text[] _getScore;

    float _red, _green, _blue;
    float _reRed, _reGreen, _reBlue;

    string[] _content;
    Color randomColor;

    //直接在代碼裏面寫才可以讀到
    public AudioSource _audio;
    public AudioClip m_Audio;

    public bool isEnd;

    void Start()
    {
        Init();
        EventCenter.AddListener<int>(M_EventType.Score, ScoreRecord);

    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<int>(M_EventType.Score, ScoreRecord);
    }

    //初始化横条
    void Init()
    {
        // Parks every bar at x -800 with an opaque black label, a white background and the score
        // colour; later slides and fades start from this state.
        for (int i = 0; i < _tips.Length; i++)
        {
            _tips[i].gameObject.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition =
                new Vector2(-800, _tips[i].gameObject.transform.parent.gameObject.GetComponent<RectTransform>().anchoredPosition.y);
            _tips[i].color = new Color(0, 0, 0, 1);
            _tips[i].transform.parent.gameObject.GetComponent<Image>().color = Color.white;
            _getScore[i].color = new Color32(229, 221, 193, 255);
        }

    }

    public void Headshot()
    {
        //一条协程没有动画够KILL让协程全部停止.发射子弹如果击中头部则会开启特效,两条协程出现时会发生冲突
        StopAllCoroutines();
        KillTweens();
        //部署数据
        Init();
        _content = new string[3];
        _content[0] = "精准！";
        _content[1] = "命中头部！";
        _content[2] = "额外加分！";
        // ReadIn(3) needs at least three _tips entries and three strings in _content.
        ReadIn(3);
        StartCoroutine(Wait());
    }
    
    //躯干部位特效
    public void HitTheBody()
    {
        StopAllCoroutines();
        KillTweens();
        //部署数据
        Init();
        _content = new string[3];
        _content[0] = "精准！";
        _content[1] = "命中躯干！";
        _content[2] = "基础加分";
        ReadIn(3);
        StartCoroutine(Wait());
    }

    //停止上一次横条的动画，免得它们的回调重置新的横条
    void KillTweens()
    {
        for (int i = 0; i < _tips.Length; i++)
        {
            _tips[i].transform.parent.DOKill();
            _tips[i].transform.parent.gameObject.GetComponent<Image>().DOKill();
            _tips[i].DOKill();
            _getScore[i].DOKill();
        }
    }

    //从左往右移动
    void DoMoveX(int i, int seconds)
    {
        // Slides bar i to x 0 with OutCirc, then moves it to 100 while the bar, label and score
        // fade to 0. Both fade callbacks call Init, which resets every bar, not only bar i. With
        // seconds 2, a bar finishes about 4 seconds after it starts.
        _tips[i].transform.parent.gameObject.GetComponent<RectTransform>().DOAnchorPosX(0, seconds).SetEase(Ease.OutCirc).OnComplete(() =>
        {
            _tips[i].transform.parent.gameObject.GetComponent<RectTransform>().DOAnchorPosX(100, seconds);
            _getScore[i].DOFade(0, seconds);
            _tips[i].transform.parent.gameObject.GetComponent<Image>().DOFade(0, seconds).OnComplete(() => { Init(); });
            _tips[i].DOFade(0, seconds).OnComplete(() => { Init(); });
        });

    }

    //读入数组
    void ReadIn(int num)
    {
        for (int i = 0; i < num; i++)
        {
            _tips[i].text = _content[i];
        }

    }

    void Init(Text text)
    {
        text.gameObject.transform.parent.gameObject
            .GetComponent<RectTransform>().anchoredPosition
            = new Vector2(-500, text.gameObject.transform.parent.gameObject
            .GetComponent<RectTransform>().anchoredPosition.y);
    }

    IEnumerator Wait()
    {
        // Bars start at 0, 1 and 2 seconds; each spends 2 seconds sliding in and 2 more fading
        // out.
        DoMoveX(0, 2);
        PlaySound();
        Debug.Log("這裡是第一段協程");
        yield return new WaitForSeconds(1);
        DoMoveX(1, 2);
        PlaySound();
        Debug.Log("這裡是第二段協程");
        yield return new WaitForSeconds(1);
        DoMoveX(2, 2);
        PlaySound();
        Debug.Log("這裡是第三段協程");
    }

    void PlaySound()
    {
        _audio.PlayOneShot(m_Audio);
    }

    //进行得分记录
    void ScoreRecord(int score)
    {
        Debug.Log(score);

        // The int Random.Range excludes its maximum, so score + 1 lets each share range from 0 to
        // what remains. The third share takes the rest, so the parts always sum to the score.
        // Example: 10 splits as 4, then 0 to 6 (say 6), then 0.
        int oneRandom = Random.Range(0, score + 1);
        score -= oneRandom;

        int twoRandom = Random.Range(0, score + 1);
        score -= twoRandom;

        int threeRandom = score;

        _getScore[0].text = "+" + oneRandom;
        _getScore[1].text = "+" + twoRandom;
        _getScore[2].text = "+" + threeRandom;
    }
}
