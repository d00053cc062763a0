/*
 * Tracks player level and experience in PlayerPrefs. Start restores them with defaults of level 1,
 * a cap of 400 and 0 experience. AddExp, reached through the AddExp broadcast, adds experience,
 * then saves and redraws the labels after each change.
 */
using UnityEngine;
using UnityEngine.UI;

//角色等级
public class PlayerLevel : MonoBehaviour
{
    public Text _level, _exp;
    public int _levelNum = 1, _expMaxNum = 400, _nowExpNum = 0;

    void Start()
    {
        Init();
        EventCenter.AddListener<int>(M_EventType.AddExp, AddExp);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<int>(M_EventType.AddExp, AddExp);
    }

    //读取等级经验
    void Init()
    {
        _levelNum = ReadData("PlayerLevel", 1);
        _expMaxNum = ReadData("MaxExp", 400);
        _nowExpNum = ReadData("NowExp", 0);
        SaveData();
        // Reaching level 4 or higher sets the Lock key to 2.
        if (ReadData("PlayerLevel", 1) >= 4)
        {
            PlayerPrefs.SetInt("Lock", 2);
        }
        Dis();
    }
    
    //增加经验值
    public void AddExp(int num)
    {
        //在这里加经验的话总经验=关卡目标经验总和
        _nowExpNum += num;
        // Allows at most one level-up per call. At 350/400, adding 1000 gives 1350, then a
        // level-up leaves 950/500, still over the cap until the next AddExp.
        if (_nowExpNum >= _expMaxNum)
        {
            _levelNum++;
            //用下个关卡的经验继续叠加
            _nowExpNum -= _expMaxNum;
            _expMaxNum += 100;
        }

        SaveData();
        Dis();
    }

    //展示经验和等级
    void Dis()
    {
        _exp.text = _nowExpNum + "/" + _expMaxNum;
        _level.text = _levelNum.ToString();
    }

    //保存
    void SaveData()
    {
        PlayerPrefs.SetInt("PlayerLevel", _levelNum);
        PlayerPrefs.SetInt("NowExp", _nowExpNum);
        PlayerPrefs.SetInt("MaxExp", _expMaxNum);
    }

    //读档并做没有读到数据时的初始化处理
    int ReadData(string name, int initNum)
    {
        if (PlayerPrefs.HasKey(name))
        {
            return PlayerPrefs.GetInt(name);
        }

        return initNum;
    }

}
