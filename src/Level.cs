/*
 * Drives a level-select panel. On wake it sets each level's star icon from saved PlayerPrefs
 * ratings, hooks up the back and settings buttons, subscribes to SelectLevel and hides itself.
 * When SelectLevel fires, Plan shows the panel, hides the passed selection panel and shows one
 * page of level slots. Back reverses this by reactivating _selectPlan.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Level : MonoBehaviour
{
    [Header("0为无星,1为1星，2为2星，3为3星")]
    public Sprite[] _star;
    public Image[] _level;

    public GameObject _setting;
    public GameObject _back;
    public GameObject _up;
    public GameObject _down;

    public GameObject _selectPlan;

    private static UnityAction fc;
    // Use this for initialization

    private void Awake()
    {
        // Icons are filled in order up to the first null slot. A null slot returns from Awake, so
        // the hookups below are skipped and the panel stays active.
        for (int n = 0; n < _level.Length; n++)
        {
            if (_level[n] != null)
            {
                // Level numbers are 1-based, so index 0 reads key LevelStar1.
                InitStar(n + 1);
            }
            else
            {
                return;
            }
        }

        _back.GetComponent<Button>().onClick.AddListener(Back);
        _setting.GetComponent<Button>().onClick.AddListener(delegate { EventCenter.Broadcast(M_EventType.Setting); });

        EventCenter.Broadcast(M_EventType.UIInit, _setting, _back, _up, _down);
        EventCenter.AddListener<int,GameObject>(M_EventType.SelectLevel, Plan);

        // The SelectLevel listener is removed only in OnDestroy, so it stays registered while the
        // panel is hidden and Plan can show it again.
        gameObject.SetActive(false);
    }

    private void OnEnable()
    {
        EventCenter.Broadcast(M_EventType.UIInit, _setting, _back, _up, _down);

        EventCenter.Broadcast(M_EventType.UIMove, _setting, _back, _up, _down);
        EventCenter.Broadcast(M_EventType.UIFunctionMove);

        EventCenter.Broadcast(M_EventType.OpenMessage);
    }

    void OnDestroy()
    {
        EventCenter.RemoveListener<int, GameObject>(M_EventType.SelectLevel, Plan);
    }

    void InitStar(int levelNum)
    {
        // A stored rating of 1 to 3 picks that sprite. A missing key picks _star[0], and any other
        // stored value leaves the sprite as it is.
        if (PlayerPrefs.HasKey("LevelStar" + levelNum))
        {
            switch (PlayerPrefs.GetInt("LevelStar" + levelNum))
            {
                case 1:
                    _level[levelNum - 1].sprite = _star[1];
                    break;
                case 2:
                    _level[levelNum - 1].sprite = _star[2];
                    break;
                case 3:
                    _level[levelNum - 1].sprite = _star[3];
                    break;
            }
        }
        else
        {
            _level[levelNum - 1].sprite = _star[0];
        }
    }

    void Plan(int num,GameObject selectPlan)
    {
        gameObject.SetActive(true);

        if (selectPlan != null)
        {

            selectPlan.SetActive(false);

        }

        // Page 1 shows indices 0 to 9; any other page shows index 10 onward.
        if (num == 1)
        {
            for (int n = 0; n < _level.Length; n++)
            {
                if (n > 9)
                {
                    // Hiding the icon's parent hides the whole level slot.
                    _level[n].gameObject.transform.parent.gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    _level[n].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
        }
        else
        {
            // For example, with 15 icons, any page other than 1 shows indices 10 to 14.
            for (int n = 0; n < _level.Length; n++)
            {
                if (n < 10)
                {
                    _level[n].gameObject.transform.parent.gameObject.SetActive(false);
                    continue;
                }
                else
                {
                    _level[n].gameObject.transform.parent.gameObject.SetActive(true);
                }
            }
        }
    }

    void Back()
    {
        // Shows the selection panel before hiding this one.
        _selectPlan.SetActive(true);
        gameObject.SetActive(false);
    }

}
