/*
 * Keeps the player's gold and level data in PlayerPrefs and shows them on the in-level UI. The
 * object survives scene loads and takes gold and experience through the PlayingGold and
 * PlayingLevel events. Its Text references belong to scene objects, so Update looks them up by
 * name whenever the gold text is missing, and then Init loads the stored values. Add and AddExp
 * write to those texts, so they expect that lookup to have happened.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayingGold : MonoBehaviour
{
    private Text _gold;
    private float _initGold;
    //等级数量
    private int _levelNum = 1;
    //待会读取
    private int _expMaxNum = 400;
    private int _nowExpNum;

    private Text _level;
    private Text _exp;
    /// <summary>
    /// For example, 350/400 plus 120 gives 470, so the level rises by one, 70 carries over and the
    /// next threshold becomes 500. Only one level is gained per call.
    /// </summary>
    private void AddExp(int num)
    {
        //添加当前经验值
        _nowExpNum += num;
        //判断是否可以升级
        if (_nowExpNum >= _expMaxNum)
        {
            _levelNum++;
            //升完级剩余经验值保留并重新计算最小经验值
            _nowExpNum -= _expMaxNum;
            _expMaxNum += 100;
        }
        //保存数据
        SaveData();
        Dis();
    }

    //读取
    private void Dis()
    {
        _exp.text = _nowExpNum + "/" + _expMaxNum;
        _level.text = _levelNum.ToString();
    }

    //保存数据
    private void SaveData()
    {
        PlayerPrefs.SetInt("PlayerLevel", _levelNum);
        PlayerPrefs.SetInt("NowExp", _nowExpNum);
        PlayerPrefs.SetInt("MaxExp", _expMaxNum);
    }

    //读取
    private int ReadData(string name, int initNum)
    {
        // Returns initNum for keys never saved, so MaxExp reads as 400 on a first run.
        if (PlayerPrefs.HasKey(name))
        {
            return PlayerPrefs.GetInt(name);
        }
        else
        {
            return initNum;
        }
    }

    private void Awake()
    {
        EventCenter.AddListener<int>(M_EventType.PlayingLevel, AddExp);
        EventCenter.AddListener<int>(M_EventType.PlayingGold, Add);
        DontDestroyOnLoad(gameObject);
    }

    private void OnDestroy()
    {
        EventCenter.RemoveListener<int>(M_EventType.PlayingGold, Add);
        EventCenter.RemoveListener<int>(M_EventType.PlayingLevel, AddExp);
    }
    private void Update()
    {
        if(Input.GetKeyDown(KeyCode.Q))
        {
            Reduce(12);
        }
        
        if(Input.GetKeyDown(KeyCode.I))
        {
            EventCenter.Broadcast(M_EventType.PlayingGold, 500);
        }

        // After a scene load the old Text is destroyed and compares equal to null in Unity, so the
        // lookup runs again. Children are taken by index, so the order of the UI hierarchy
        // matters.
        if (_gold == null)
        {
            if (GameObject.Find("PlayingGold") != null&&GameObject.Find("PlayingLevel") != null)
            {
                _level = GameObject.Find("PlayingLevel").transform.GetChild(0).GetComponent<Text>();
                _exp = GameObject.Find("PlayingLevel").transform.GetChild(1).GetComponent<Text>();
                _gold = GameObject.Find("PlayingGold").transform.GetChild(1).GetComponent<Text>();
                Init();
            }
        }
    }

    private void Init()
    {
        if (PlayerPrefs.HasKey("Gold"))
        {
            _gold.text = PlayerPrefs.GetFloat("Gold").ToString();
        }
        else
        {
            _gold.text = 0.ToString();
        }
        _levelNum = ReadData("PlayerLevel", 1);
        _expMaxNum = ReadData("MaxExp", 400);
        _nowExpNum = ReadData("NowExp", 0);
        // Writes the defaults back at once, so the keys exist after the first lookup.
        SaveData();
        //解锁第二关
        if (ReadData("PlayerLevel", 1)>=4)
        {
            PlayerPrefs.SetInt("Lock", 2);
        }
        Dis();
    }

    /// <summary>
    /// 加钱
    /// </summary>
    /// <param name="num">数值</param>
    private void Add(int num)
    {
        Debug.Log("調用加錢");
        // Gold is stored as a float, and the first gain starts from 0.
        if (PlayerPrefs.HasKey("Gold"))
        {
            _initGold = PlayerPrefs.GetFloat("Gold");
            _initGold += num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
        }
        else
        {
            _initGold = 0;
            _initGold += num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
        }
    }

    /// <summary>
    /// 少钱
    /// </summary>
    /// <param name="num">数值</param>
    ///  /// <returns>true：购买成功  false：余额不足</returns>
    public bool Reduce(float num)
    {
        // Reads the stored balance rather than the cached field; a missing key reads as 0, the
        // PlayerPrefs default. When the balance is lower, for example 10 against 12, nothing
        // changes and false is returned.
        _initGold = PlayerPrefs.GetFloat("Gold");
        if (_initGold >= num)
        {
            _initGold -= num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
            return true;
        }
        else
        {
            EventCenter.Broadcast(M_EventType.TipOpen);
            return false;
        }
    }
}
