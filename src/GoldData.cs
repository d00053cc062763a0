/*
 * Shows and stores the player's gold. The PlayerPrefs key Gold holds the balance, and the Text on
 * the second child mirrors it. Add, called directly or through the AddGold broadcast, and Reduce
 * both re-read the saved value, change it and write it back, so _initGold only holds a value
 * during one call.
 */
using UnityEngine;
using UnityEngine.UI;

//记录系统游戏里的货币
public class GoldData : MonoBehaviour
{
    Text _gold;
    float _initGold;
    void Start()
    {
        _gold = transform.GetChild(1).GetComponent<Text>();
        Init();
        EventCenter.AddListener<int>(M_EventType.AddGold, Add);
    }
    void OnDestroy()
    {
        EventCenter.RemoveListener<int>(M_EventType.AddGold, Add);
    }

    void Update()
    {
        //只用来调试金币
        if (Input.GetKeyDown(KeyCode.Q))
        {
            Reduce(12);
        }

        if (Input.GetKeyDown(KeyCode.I))
        {
            EventCenter.Broadcast<int>(M_EventType.AddGold, 500);
        }
    }
    
    //如果有数据则更改
    //没有则写入
    void Init()
    {
        if (PlayerPrefs.HasKey("Gold"))
        {
            _gold.text = PlayerPrefs.GetFloat("Gold").ToString();
        }
        else
        {
            _gold.text = 0.ToString();
        }
    }
    
    //增加货币系统
    public void Add(int num)
    {
        Debug.Log("調用加錢");
        if (PlayerPrefs.HasKey("Gold"))
        {
            _initGold = PlayerPrefs.GetFloat("Gold");
            _initGold += num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
        }
        else
        {
            // A missing key counts as a balance of 0, so a first Add of 500 saves 500.
            _initGold = 0;
            _initGold += num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
        }
    }
    
    //减少货币系统
    public bool Reduce(float num)
    {
        _initGold = PlayerPrefs.GetFloat("Gold");

        // An equal balance passes: with 12 gold, Reduce(12) leaves 0 and returns true. Reduce(13)
        // leaves the gold untouched, broadcasts TipOpen and returns false.
        if (_initGold >= num)
        {
            _initGold -= num;
            _gold.text = _initGold.ToString();
            PlayerPrefs.SetFloat("Gold", _initGold);
            return true;
        }
        EventCenter.Broadcast(M_EventType.TipOpen);
        return false;

    }
}
