/*
 * Runs the equipment screen. Awake caches the EquipProperty on each equip image's parent,
 * subscribes Use to EquipUse broadcasts and hides the screen. Use marks one bought equip as worn,
 * resets the others and records it as _nowEquip. The two upgrade buttons spend gold on _nowEquip
 * through GoldData.Reduce. Wear flags are saved per id as they change. On destroy, the worn
 * equip's time, wind value and id plus one are written to PlayerPrefs.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

//装备界面
public class Equip : MonoBehaviour
{
    public Image[] _equips;
    [Header("0为正在使用,1为未使用")] public Sprite[] _use;
    public Button _timeBtn, _withstandWindBtn;

    public Text _timeLv, _withstandWindLv, _timePrice, _withstandWindPrice;
    public GameObject _setting, _back, _up, _down;

    public GameObject _selectPlan;

    public Image _useImage;
    
    /// <summary>
    /// Parallel to _equips: index i holds the EquipProperty on the parent of _equips[i], so Use can
    /// clear wear flags by the same index.
    /// </summary>
    EquipProperty[] _equipsUse;

    /// <summary>
    /// Null until Use runs on a bought equip; the upgrade methods and OnDestroy check this before
    /// reading it.
    /// </summary>
    EquipProperty _nowEquip;

    GoldData _gold;
    
    void Awake()
    {
        _gold = GameObject.Find("Gold").GetComponent<GoldData>();
        //鬼知道爲什麽這裏必須得awake開始
        //創建觸發按鈕，將對象丟進事件
        _setting.GetComponent<Button>().onClick.AddListener(() => { EventCenter.Broadcast(M_EventType.Setting); });
        _back.GetComponent<Button>().onClick.AddListener(() => { Back(); });

        _equipsUse = new EquipProperty[_equips.Length];

        for (int i = 0; i < _equips.Length; i++)
        {
            _equipsUse[i] = _equips[i].gameObject.transform.parent.GetComponent<EquipProperty>();

        }

        EventCenter.AddListener<EquipProperty, Image>(M_EventType.EquipUse, Use);
        _timeBtn.onClick.AddListener(TimeUpgrade);
        _withstandWindBtn.onClick.AddListener(withstandWindUpgrade);
        // Deactivates the screen once setup is done, so it stays hidden until another object
        // activates it.
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        //初始化页面按钮
        EventCenter.Broadcast(M_EventType.UIInit, _setting, _back, _up, _down);
        //页面出现
        EventCenter.Broadcast(M_EventType.UIMove, _setting, _back, _up, _down);
        EventCenter.Broadcast(M_EventType.UIFunctionMove);
        EventCenter.Broadcast(M_EventType.OpenMessage);
        //初始时候第一个皮肤使用
        if(_equips[0].gameObject.transform.parent.GetComponent<EquipProperty>()._isUse == false &&
            !PlayerPrefs.HasKey("UseFrist"))
        {
            // Runs only when equip 0 is not worn and the UseFrist key is missing. The key is set
            // even if equip 0 is not bought and Use does nothing, so the automatic wear is tried
            // once per save.
            Debug.Log("初次使用");
            Use(_equips[0].gameObject.transform.parent.GetComponent<EquipProperty>(), _equips[0]);
            PlayerPrefs.SetInt("UseFrist",0);
        }
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<EquipProperty, Image>(M_EventType.EquipUse, Use);
        if (_nowEquip != null)
        {
             // The cast drops any fraction of _time, and the id is stored plus one, so id 0 is
             // saved as GunSight 1.
             PlayerPrefs.SetInt("NowTime",(int)_nowEquip._time);
            PlayerPrefs.SetFloat("NowWithStandWind", _nowEquip._withstandWind);
            PlayerPrefs.SetInt("GunSight", _nowEquip._id + 1);
        }
    }

    //皮肤使用
    void Use(EquipProperty equip, Image equipUse)
    {
        // Unbought equips are ignored, so a wear request for one changes no sprite, button or
        // flag.
        if (equip._isBuy)
        {
            for (int i = 0; i < _equips.Length; i++)
            {
                // Matching uses the Image passed in. If equipUse is not in _equips, every entry is
                // cleared and _nowEquip keeps its old value.
                if (_equips[i] != equipUse)
                {
                    _equips[i].sprite = _use[1];
                    _equips[i].gameObject.GetComponent<Button>().interactable = true;
                    _equipsUse[i]._isUse = false;
                    PlayerPrefs.SetInt("EquipUse" + _equipsUse[i]._id,0);
                }
                else
                {
                    _equips[i].sprite = _use[0];
                    //用于数据展示
                    _useImage.sprite = equip._useImg;
                    // Disabling the worn equip's button stops it from being chosen again; the
                    // other buttons are re-enabled in the branch above.
                    equipUse.gameObject.GetComponent<Button>().interactable = false;
                    equip._isUse = true;
                    //这里变更后面整个游戏读的数据
                    _nowEquip = equip;
                    DisLv();
                    PlayerPrefs.SetInt("EquipUse" + equip._id,1);
                }
            }
        }
    }

    //刷新屏息和抗风力等级
    void DisLv()
    {
        _timeLv.text = "Lv." + _nowEquip._timeLevel.ToString();
        _timePrice.text = _nowEquip._timePrice.ToString();
        _withstandWindLv.text = "Lv." + _nowEquip._withstandWindLevel.ToString();
        _withstandWindPrice.text = _nowEquip._withstandWindPrice.ToString();
    }
    
    //屏息升级
    void TimeUpgrade()
    {
        if (_nowEquip != null && _gold.Reduce(_nowEquip._timePrice))
        {
            // Example: with level 1 and price 100, a successful upgrade gives level 2 and a price
            // of 150 to 179, since the int Random.Range excludes 80. The time also grows by 3.
            _nowEquip._timeLevel++;
            //升级价格增加50-80
            _nowEquip._timePrice += Random.Range(50,80);
            //屏息时间加长
            _nowEquip._time += 3;
            DisLv();
        }
    }
    
    //抗风升级
    void withstandWindUpgrade()
    {
        if (_nowEquip != null && _gold.Reduce(_nowEquip._withstandWindPrice))
        {
            _nowEquip._withstandWindLevel++;
            //升级价格增加50-80
            _nowEquip._withstandWindPrice += Random.Range(50,80);
            //风力影响降低
            _nowEquip._withstandWind -= 0.1f;
            DisLv();
        }
    }

    //退出
    void Back()
    {
        // Shows _selectPlan before hiding this screen.
        _selectPlan.SetActive(true);
        gameObject.SetActive(false);
    }
}
