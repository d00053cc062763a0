/*
 * Settings page for sound on/off and three quality levels. Awake subscribes Open to the Setting
 * event, caches the button images, wires the buttons and syncs the page to the current volume and
 * quality; Start then hides the page. The subscription is made in Awake and removed only in
 * OnDestroy, so a Setting broadcast can reopen the page while it is inactive. Each choice applies
 * the setting and also swaps every related button sprite.
 */
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 设置界面
/// </summary>
public class setting : MonoBehaviour
{
    #region 字段
    //声音开关按钮
    public Button _soundOpen;
    public Button _soundClose;

    //两个按钮图片
    private Image _nowOpen;
    private Image _nowClose;
    //开关配图
    [Header("0为开1为关")]
    public Sprite[] _imageOpen;
    [Header("0为开1为关")]
    public Sprite[] _imageClose;

    //画面质量开关按钮
    public Button _low;
    public Button _medium;
    public Button _high;

    //图片切换
    private Image[] _quality;

    [Header("0为开1为关")]
    public Sprite[] _lowImage;
    [Header("0为开1为关")]
    public Sprite[] _mediumImage;
    [Header("0为开1为关")]
    public Sprite[] _highImage;

    //关闭按钮
    [Header("关闭")]
    public Button _close;
    #endregion

    #region 生命周期

    private void Awake()
    {
        EventCenter.AddListener(M_EventType.Setting, Open);

        // Index 0 is low, 1 is medium and 2 is high, matching the order Quality writes to.
        _quality = new Image[3];
        _quality[0] = _low.gameObject.GetComponent<Image>();
        _quality[1] = _medium.gameObject.GetComponent<Image>();
        _quality[2] = _high.gameObject.GetComponent<Image>();

        _nowOpen = _soundOpen.gameObject.GetComponent<Image>();
        _nowClose = _soundClose.gameObject.GetComponent<Image>();

        //添加事件
        _soundOpen.onClick.AddListener(() =>
        {
            Sound(_soundOpen);
        });
        _soundClose.onClick.AddListener(() =>
        {
            Sound(_soundClose);
        });
        _low.onClick.AddListener(() =>
        {
            Quality(_low);
        });
        _medium.onClick.AddListener(() =>
        {
            Quality(_medium);
        });
        _high.onClick.AddListener(() =>
        {
            Quality(_high);
        });
        _close.onClick.AddListener(Close);
        Init();
    }

    private void Start()
    {
        Close();
    }
    private void OnDestroy()
    {
        EventCenter.RemoveListener(M_EventType.Setting, Open);
    }

    #endregion

    #region 事件
    /// <summary>
    /// 声音模块
    /// </summary>
    private void Sound(Button btn)
    {
        // In every sprite pair, index 0 is the selected look and 1 the unselected one, so the
        // chosen button gets [0] and its partner gets [1].
        if (btn == _soundOpen)
        {
            AudioListener.volume = 1;
            _nowOpen.sprite = _imageOpen[0];
            _nowClose.sprite = _imageClose[1];
        }
        else
        {
            AudioListener.volume = 0;
            _nowOpen.sprite = _imageOpen[1];
            _nowClose.sprite = _imageClose[0];
        }
    }

    /// <summary>
    /// 画质模块
    /// </summary>
    private void Quality(Button btn)
    {
        //档位
        if (btn == _low)
        {
            // Low, medium and high map to quality levels 0, 2 and 5.
            QualitySettings.SetQualityLevel(0);
            _quality[0].sprite = _lowImage[0];
            _quality[1].sprite = _mediumImage[1];
            _quality[2].sprite = _highImage[1];
        }
        else if (btn == _medium)
        {
            QualitySettings.SetQualityLevel(2);
            _quality[0].sprite = _lowImage[1];
            _quality[1].sprite = _mediumImage[0];
            _quality[2].sprite = _highImage[1];
        }
        else
        {
            QualitySettings.SetQualityLevel(5);
            _quality[0].sprite = _lowImage[1];
            _quality[1].sprite = _mediumImage[1];
            _quality[2].sprite = _highImage[0];
        }
    }
    private void Close()
    {
        gameObject.SetActive(false);
    }
    public void Open()
    {
        gameObject.SetActive(true);
    }

    private void Init()
    {
        // Any volume above zero, such as 0.5, counts as on and is then set to 1 by Sound.
        if (AudioListener.volume > 0)
        {
            Sound(_soundOpen);
        }
        else
        {
            Sound(_soundClose);
        }
        // Levels other than 0 and 2 fall through to high: a current level of 3 calls
        // Quality(_high), which switches the game to level 5.
        if (QualitySettings.GetQualityLevel() == 0)
        {
            Quality(_low);
        }
        else if (QualitySettings.GetQualityLevel() == 2)
        {
            Quality(_medium);
        }
        else
        {
            Quality(_high);
        }
    }
    #endregion
}
