/*
 * Survives scene loads to carry level data. LoadLevel stores three scores, picks a scene from the
 * level number, sets Globe.nextSceneName and opens the Loading scene. Once that scene is active,
 * Update calls ReLoad once. ReLoad copies the scores into the scene's TargetScore, calls Initpos
 * on the object named by _levelName and gives NextLevel the following level number. Name must be
 * called beforehand so _levelName matches an object in that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

//在使用场景跳转时需要使用DontDestroyOnLoad进行一些必要数据的传递以及某些自动调用需求
public class LevelNature : MonoBehaviour
{
    //标量部分
    public float _oneScore, _twoScore, _threeScore;
    TargetScore _targetScore;
    string _levelName;
    int _levelNum;
    string _nowSceneName;
    GameObject _initPos, _setting;

    bool _isLoad = true;

    void Start()
    {
        DontDestroyOnLoad(gameObject);
    }
    
    //接纳名字信息,然后采集关卡名字
    public void Name(string name, int num)
    {
        _levelName = name;
        _levelNum = num;
    }

    void Update()
    {
        // Polled every frame. ReLoad clears _isLoad, so it runs once per LoadLevel; for
        // TeachingLevel it is skipped and _isLoad stays true.
        if (SceneManager.GetActiveScene().name == _nowSceneName && _isLoad)
        {
            if (SceneManager.GetActiveScene().name != "TeachingLevel")
            {
                ReLoad();
            }
        }
    }


    public void ReLoad()
    {
        //继续获取标量和不为空GameObject
        _targetScore = GameObject.Find("TargetScore").transform.GetChild(0).transform.GetComponent<TargetScore>();
        
        //平时是不会读到数值的.我们这里做的是暂存给游戏场景中的组建进行初始化,它退出时候会被销毁
        _targetScore._oneScore = _oneScore;
        _targetScore._twoScore = _twoScore;
        _targetScore._threeScore = _threeScore;
        _targetScore.InitPos();

        //游戏过场中执行的过场跑道
        GameObject.Find(_levelName).GetComponent<InitPos>().Initpos();
        
        //关卡后通关界面接纳数值
        GameObject.Find("CloseAnAccount").GetComponent<NextLevel>()._levelNum = _levelNum + 1;
        _isLoad = false;

    }

    //这里作为bridge,将场景的数值进行传递
    public void LoadLevel(int levelNum, float one = 0, float two = 0, float three = 0)
    {
        _oneScore = one;
        _twoScore = two;
        _threeScore = three;
        _isLoad = true;

        // Levels 1 to 20 cycle over four scenes by (levelNum - 1) % 4: 6 loads Level02 and 20
        // loads Level04. Other numbers match no branch, so nothing loads, but the scores and
        // _isLoad are still set.
        if (levelNum == 0) 
        {
            _nowSceneName = "TeachingLevel";
            Globe.nextSceneName = "TeachingLevel";
            SceneManager.LoadScene("Loading");
            
        }
        //已经有一关了,接下来就是后面的关卡设计了
        else if (levelNum == 1||levelNum == 5 || levelNum == 9|| levelNum == 13|| levelNum == 17)
        {
            _nowSceneName = "Level01";
            Globe.nextSceneName = "Level01";
            SceneManager.LoadScene("Loading");
            
        }
        else if (levelNum == 2 || levelNum == 6 || levelNum == 10|| levelNum == 14|| levelNum == 18)
        {
            _nowSceneName = "Level02";
            Globe.nextSceneName = "Level02";
            SceneManager.LoadScene("Loading");
            
        }
        else if (levelNum == 3 || levelNum == 7 || levelNum == 11|| levelNum == 15|| levelNum == 19)
        {
            _nowSceneName = "Level03";
            Globe.nextSceneName = "Level03";
            SceneManager.LoadScene("Loading");
            
        }
        else if (levelNum == 4 || levelNum == 8 || levelNum == 12 || levelNum == 16 || levelNum == 20)
        {
            _nowSceneName = "Level04";
            Globe.nextSceneName = "Level04";
            SceneManager.LoadScene("Loading");
            
        }
    }
}
