/*
 * Starts a level by index. Each button in _m_Button loads the level matching its position, and
 * Load is also called from the level-complete panel to go on. Load first sends a message through
 * GalveLia. It then has the LevelNature on the object named "Nature" register a zero-padded level
 * name and load the level with three score thresholds. The Nature lookup is skipped in the
 * TeachingLevel scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SelectLevel : MonoBehaviour
{
    public Button[] _m_Button;
    // 1分数
    private float _oneScore;
    // 2分数
    private float _twoScore;
    // 3分数
    private float _threeScore;

    LevelNature _nature;
    void Start()
    {
        if (SceneManager.GetActiveScene().name != "TeachingLevel")
        {
            _nature = GameObject.Find("Nature").GetComponent<LevelNature>();
        }
        if (_m_Button != null)
        {
            for (int i = 0; i < _m_Button.Length; i++)
            {
                // The copy gives each listener its own index. The loop variable is shared by every
                // iteration, so capturing i directly would make every button load
                // _m_Button.Length.
                int num = i;
                _m_Button[i].onClick.AddListener(delegate ()
                {
                    Load(num);
                });
            }
        }
    }
    private void OnEnable()
    {
        // Broadcast on every enable, so listeners react each time this object is shown.
        EventCenter.Broadcast(M_EventType.PlayingUIEffect);
    }
    /// <summary>
    /// 读取关卡
    /// </summary>
    /// <param name="num">读取对应关卡</param>
    public void Load(int num)
    {
        // This message is sent for any num, including a value outside 0–20 that matches no case
        // and loads nothing.
        GalveLia.Instance.u3dToJava_msg("100", null, null);
        switch (num)
        {
            // Each level passes its index and three ascending thresholds. Level 0 passes zeros,
            // the same call SelectPlan makes for the teaching level.
            case 0:
                Name(num);
                _nature.LoadLevel(num, 0, 0, 0);
                break;
            case 1:
                Name(num);
                _nature.LoadLevel(num, 800, 1200, 2500);
                break;
            case 2:
                Name(num);
                _nature.LoadLevel(num, 800, 1500, 2700);
                break;
            case 3:
                Name(num);
                _nature.LoadLevel(num, 1000, 1600, 2800);
                break;
            case 4:
                Name(num);
                _nature.LoadLevel(num, 1000, 1600, 2800);
                break;
            case 5:
                Name(num);
                _nature.LoadLevel(num, 1200, 1800, 2800);
                break;
            case 6:
                Name(num);
                _nature.LoadLevel(num, 1300, 1800, 2800);
                break;
            case 7:
                Name(num);
                _nature.LoadLevel(num, 1400, 1850, 2950);
                break;
            case 8:
                Name(num);
                _nature.LoadLevel(num, 1450, 1850, 2950);
                break;
            case 9:
                Name(num);
                _nature.LoadLevel(num, 1500, 1900, 3000);
                break;
            case 10:
                Name(num);
                _nature.LoadLevel(num, 1600, 1900, 3000);
                break;
            case 11:
                Name(num);
                _nature.LoadLevel(num, 1600, 1950, 3050);
                break;
            case 12:
                Name(num);
                _nature.LoadLevel(num, 1600, 2000, 3100);
                break;
            case 13:
                Name(num);
                _nature.LoadLevel(num, 1700, 2150, 3300);
                break;
            case 14:
                Name(num);
                _nature.LoadLevel(num, 1750, 2250, 3350);
                break;
            case 15:
                Name(num);
                _nature.LoadLevel(num, 1750, 2300, 3400);
                break;
            case 16:
                Name(num);
                _nature.LoadLevel(num, 1800, 2400, 3450);
                break;
            case 17:
                Name(num);
                _nature.LoadLevel(num, 1900, 1950, 3050);
                break;
            case 18:
                Name(num);
                _nature.LoadLevel(num, 2000, 2600, 3600);
                break;
            case 19:
                Name(num);
                _nature.LoadLevel(num, 2000, 2650, 3600);
                break;
            case 20:
                Name(num);
                _nature.LoadLevel(num, 2000, 2800, 4000);
                break;
        }
    }
    /// <summary>
    /// 给后端传名字查分数
    /// </summary>
    /// <param name="num">记录分数</param>
    private void Name(int num)
    {
        // Pads to two digits, so 7 becomes "Level07" and 12 stays "Level12"; the index is passed
        // along with the name.
        if (num < 10)
        {
            _nature.Name("Level0" + num, num);
        }
        else
        {
            _nature.Name("Level" + num, num);
        }
    }
}
