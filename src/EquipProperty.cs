/*
 * Holds one equip's price, upgrade levels and stats, plus its buy and wear buttons, which are its
 * first and second child. Awake restores stats from PlayerPrefs keys suffixed with _id and tries
 * to buy equip 0 automatically. Start fills the price label and hooks both buttons. It then
 * restores the bought state and rebroadcasts a saved wear so Equip can apply it. OnDestroy writes
 * the six stats back as floats under the same keys InitData reads.
 */
using UnityEngine;
using UnityEngine.UI;

//每一個裝備的属性
public class EquipProperty : MonoBehaviour
{
    public int _id;

    [Header("是否使用，是否购买")] public bool _isUse, _isBuy;

    [Header("购买价格,屏息升级价格,抗风升级价格")] public float _price, _timePrice, _withstandWindPrice;

    [Header("屏息等级,抗风等级")] public int _timeLevel, _withstandWindLevel;

    public float _time, _withstandWind;
    
    //分别设施装备购买和穿戴按钮
    GameObject _buyBtn, _useBtn;
    Text _priceText;

    GoldData _gold;

    //这个不同
    public Sprite _useImg;

    void Awake()
    {
        InitData();
        _gold = GameObject.Find("Gold").GetComponent<GoldData>();
        _buyBtn = transform.GetChild(0).gameObject;
        _useBtn = transform.GetChild(1).gameObject;
        // Only equip 0 is bought here, and only when it is neither flagged nor saved as bought.
        // The purchase still goes through Reduce, so it succeeds only if saved gold covers _price.
        if (_id == 0 && _isBuy == false && PlayerPrefs.GetInt("EquipBuy" + _id) != 1)
        {
            Buy();
        }
    }

    void Start()
    {
        // The price label is the first child of the buy button's first child.
        _priceText = _buyBtn.transform.GetChild(0).transform.GetChild(0).GetComponent<Text>();
        _priceText.text = _price.ToString();
        // The wear button starts hidden; Init shows it again if this id is saved as bought.
        _useBtn.SetActive(false);
        _buyBtn.GetComponent<Button>().onClick.AddListener(Buy);
        // Broadcasts this item with the wear button's own Image, which Equip.Use matches against
        // its _equips list.
        _useBtn.GetComponent<Button>().onClick.AddListener(() => { EventCenter.Broadcast(M_EventType.EquipUse, gameObject.GetComponent<EquipProperty>(), _useBtn.GetComponent<Image>()); });
        Init();
    }
    /// <summary>
    /// Scope 1 is given for free once the Day2 key exists, on the first enable while it is not yet
    /// bought.
    /// </summary>
    void OnEnable()
    {
        //父物体启用就会调用
        if (_id == 1&&PlayerPrefs.HasKey("Day2") && !_isBuy)
        {
            // OnEnable follows Awake on the same object, so _buyBtn and _useBtn are already cached
            // here.
            _isBuy = true;
            _buyBtn.SetActive(false);
            _useBtn.SetActive(true);
            PlayerPrefs.SetInt("EquipBuy" + _id, 1);
            InitData();
        }
    }

    //购买功能
    void Buy()
    {
        // On success Reduce deducts and saves the gold. On failure it broadcasts TipOpen, and
        // nothing here changes.
        if (_gold.Reduce(_price))
        {
            _isBuy = true;
            _buyBtn.SetActive(false);
            _useBtn.SetActive(true);
            PlayerPrefs.SetInt("EquipBuy" + _id, 1);
        }
    }

    //初始化购买
    void Init()
    {
        //购买属性初始化
        if (PlayerPrefs.GetInt("EquipBuy" + _id) == 1)
        {
            _isBuy = true;
            _buyBtn.SetActive(false);
            _useBtn.SetActive(true);
        }
        // A saved wear is replayed by broadcast, which depends on Equip having subscribed to
        // EquipUse in its Awake.
        if (PlayerPrefs.GetInt("EquipUse" + _id) == 1)
        {
            EventCenter.Broadcast(M_EventType.EquipUse,gameObject.GetComponent<EquipProperty>(),_useBtn.GetComponent<Image>());
        }
    }

    void InitData()
    {
        // Each stat is overwritten only if its key exists, so a fresh save keeps the inspector
        // values.
        if (IsLoadData("TimePrice" + _id))
        {
            _timePrice = PlayerPrefs.GetFloat("TimePrice" + _id);
        }

        if (IsLoadData("TimeLevel" + _id))
        {
            // Levels are saved as floats by OnDestroy and cast back to int here. The time stat is
            // also truncated to a whole number on load.
            _timeLevel =(int) PlayerPrefs.GetFloat("TimeLevel" + _id);
        }

        if (IsLoadData("time" + _id))
        {
            _time = (int)PlayerPrefs.GetFloat("time" + _id);
        }

        if (IsLoadData("WithStandWindPrice" + _id))
        {
            _withstandWindPrice = PlayerPrefs.GetFloat("WithStandWindPrice" + _id);
        }

        if (IsLoadData("WithStandWindLevel" + _id))
        {
            _withstandWindLevel =(int) PlayerPrefs.GetFloat("WithStandWindLevel" + _id);
        }

        if (IsLoadData("withStandWind" + _id))
        {
            _withstandWind = PlayerPrefs.GetFloat("withStandWind" + _id);
        }
    }
    
    //退出时储存数据
    void OnDestroy()
    {
        //屏息价格，屏息等级，屏息时间
        PlayerPrefs.SetFloat("TimePrice" + _id, _timePrice);
        PlayerPrefs.SetFloat("TimeLevel" + _id , _timeLevel );
        PlayerPrefs.SetFloat("time" + _id , _time);
        //抗风价格，抗风等级，抗风数值
        PlayerPrefs.SetFloat("WithStandWindPrice" + _id , _withstandWindPrice);
        PlayerPrefs.SetFloat("WithStandWindLevel" + _id , _withstandWindLevel);
        PlayerPrefs.SetFloat("withStandWind" + _id , _withstandWind);
    }

    //判断是否读档
    bool IsLoadData(string name)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return true;
        }
        return false;
    }
}
