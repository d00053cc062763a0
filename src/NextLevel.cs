/*
 * Shows the level-complete panel. StartDis plays the earned stars one by one, then the rewards for
 * that star count are granted and counted up on screen. The best star count is kept in PlayerPrefs
 * when the panel is destroyed. FixedUpdate waits until this panel's own scale is exactly one while
 * isStar is still true, then calls Add. DisGold clears isStar before its first yield, which stops
 * any further calls, and the next and menu buttons stay hidden until the Star coroutine reveals
 * them.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class NextLevel : MonoBehaviour
{
    public Button _next;
    public Button _menu;
    public Button _restar;
    public Text _addGold;

    public Text _addExp;
    public int _levelNum;
    SelectLevel _selectLevel;
    public GameObject[] _star;
    public int _starNum;
    public float time;
    RectTransform m_img;
    AudioSource m_Audio;

    public AudioClip sound_Star;
    //星星是否出现完
    public bool isStar = true;
    private int _nowAddGold;
    private int _nowAddExp;
    // Start is called before the first frame update
    private void Start()
    {
        // Relies on the scene hierarchy: the AudioSource is the third child of the first child of
        // the object named "Player".
        m_Audio = GameObject.Find("Player").transform.GetChild(0).transform.GetChild(2).GetComponent<AudioSource>();
        m_img = GetComponent<RectTransform>();
        _selectLevel = GetComponent<SelectLevel>();
        _next.onClick.AddListener(Next);
        _menu.onClick.AddListener(Menu);
        _next.gameObject.SetActive(false);
        _menu.gameObject.SetActive(false);
        // The text stays "+ 0" when the rolled experience is 0, because the experience loop in
        // DisGold does not run then.
        _addExp.text = "+ 0";
    }

    private void FixedUpdate()
    {
        //出现星星完毕，开始添加金币
        if (gameObject.transform.localScale == Vector3.one && isStar ==true)
        {
            Add();
        }
    }

    public void StartDis()
    {
        StartCoroutine(Star());
    }

    private void OnDestroy()
    {
        //退出时保存关卡星星数值
        Debug.Log("退出调用");
        // The key is per level and uses _levelNum - 1, so _levelNum 3 writes "LevelStar2". A
        // stored value is only replaced by an equal or higher count, so the best result is kept.
        if(PlayerPrefs.HasKey("LevelStar"+(_levelNum-1)))
        {
            //查看当前星星数是否大于上次数值
            if(PlayerPrefs.GetInt("LevelStar"+(_levelNum-1))<=_starNum)
            {
                PlayerPrefs.SetInt("LevelStar" + (_levelNum-1), _starNum);
            }
        }
        else
        {
            PlayerPrefs.SetInt("LevelStar" + (_levelNum-1), _starNum);
        }
    }
    /// <summary>
    /// 星星震动出现在位置
    /// </summary>
    /// <param name="star">所要出现的星星</param>
    private void DisStar(GameObject star)
    {
        star.SetActive(true);
        // The star grows to full scale over time seconds with InBack easing. Only when it lands
        // does the sound play and the whole panel shake for a quarter of time, with strength 50,
        // vibrato 10 and randomness 90.
        star.transform.DOScale(1, time).SetEase(Ease.InBack).OnComplete(() =>
        {
            m_Audio.PlayOneShot(sound_Star);
            m_img.DOShakeAnchorPos(time / 4, 50f, 10, 90, false);
        });
    }
    private void Next()
    {
        // Passes _levelNum itself to SelectLevel.Load, while the stars above are stored under
        // _levelNum - 1.
        _selectLevel.Load(_levelNum);
    }
    private void Menu()
    {
        Globe.nextSceneName = "Main";
        SceneManager.LoadScene("Loading");
    }
    private IEnumerator Star()
    {
        // Star tweens start half a tween apart, and with three stars index 2 appears before index
        // 1. The buttons show when the last star starts, not when it lands. One star shows one
        // star, and 0 shows none.
        if(_starNum==3)
        {
            DisStar(_star[0]);
            yield return new WaitForSeconds(time / 2);
            DisStar(_star[2]);
            yield return new WaitForSeconds(time / 2);
            DisStar(_star[1]);
            _next.gameObject.SetActive(true);
            _menu.gameObject.SetActive(true);
        }
        else if(_starNum==2)
        {
            DisStar(_star[0]);
            yield return new WaitForSeconds(time / 2);
            DisStar(_star[1]);
            _next.gameObject.SetActive(true);
            _menu.gameObject.SetActive(true);
        }
        else
        {
            if (_starNum > 0)
            {
                DisStar(_star[0]);
            }
            yield return new WaitForSeconds(time / 2);
            _next.gameObject.SetActive(true);
            _menu.gameObject.SetActive(true);
        }
    }
    public void Add()
    {
        Debug.Log(_starNum);
        // Integer Random.Range excludes its upper bound. 0 stars grants 1–11 gold and 0–9
        // experience; 1 star grants 20–49 and 12–39; 2 stars grant 70–84 and 30–49; 3 stars grant
        // 90–109 and 45–69. Any other count matches no case and grants nothing.
        switch(_starNum)
        {
            //0星
            case 0:
                int zeroStarGold = Random.Range(1, 12);
                int zeroStarExp = Random.Range(0, 10);
                //添加金币
                GameObject.Find("GoldPlaying").GetComponent<GoldData>().Add(zeroStarGold);
                //添加经验
                GameObject.Find("LevelPlaying").GetComponent<PlayerLevel>().AddExp(zeroStarExp);
                // Gold and experience are granted at once here; DisGold only animates the
                // displayed numbers.
                StartCoroutine(DisGold(zeroStarGold,_nowAddGold,zeroStarExp,_nowAddExp));
            break;
            //1星
            case 1:
                int oneStarGold = Random.Range(20, 50);
                int oneStarExp = Random.Range(12, 40);
                //添加金币
                GameObject.Find("GoldPlaying").GetComponent<GoldData>().Add(oneStarGold);
                //添加经验
                GameObject.Find("LevelPlaying").GetComponent<PlayerLevel>().AddExp(oneStarExp);
                StartCoroutine(DisGold(oneStarGold, _nowAddGold, oneStarExp, _nowAddExp));
                break;
            //2星
            case 2:
                int twoStarGold = Random.Range(70, 85);
                int twoStarExp = Random.Range(30, 50);
                //添加金币
                GameObject.Find("GoldPlaying").GetComponent<GoldData>().Add(twoStarGold);
                //添加经验
                GameObject.Find("LevelPlaying").GetComponent<PlayerLevel>().AddExp(twoStarExp);
                StartCoroutine(DisGold(twoStarGold, _nowAddGold, twoStarExp, _nowAddExp));
                break;
            //3星
            case 3:
                int threeStarGold = Random.Range(90, 110);
                int threeStarExp = Random.Range(45, 70);
                //添加金币
                GameObject.Find("GoldPlaying").GetComponent<GoldData>().Add(threeStarGold);
                //添加经验
                GameObject.Find("LevelPlaying").GetComponent<PlayerLevel>().AddExp(threeStarExp);
                StartCoroutine(DisGold(threeStarGold, _nowAddGold, threeStarExp, _nowAddExp));
                break;
        }
    }
    
    //通关加钱动画
    private IEnumerator DisGold(int num,int now,int expnum,int expnow)
    {
        isStar = false;
        // The do-while increments before it tests, so gold always shows at least "+1". With num 3
        // and now 0 it shows +1, +2 and +3 about 0.02 s apart. Experience then counts the same
        // way, but only after the gold has finished.
        do
        {
            now++;
            _addGold.text = "+" + now.ToString();
            //实时(忽略时停0影响)
            yield return new WaitForSecondsRealtime(0.02f);
        } while (now < num);
        while (expnow < expnum)
        {
            expnow++;
            _addExp.text = "+" + expnow.ToString();
            //实时(忽略时停0影响)
            yield return new WaitForSecondsRealtime(0.02f);
        }
    }
}
