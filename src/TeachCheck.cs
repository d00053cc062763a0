using UnityEngine;
using UnityEngine.SceneManagement;
//用于存储是否为第一次打开游戏的状态
public class TeachCheck : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        //没有教学关
        if (!PlayerPrefs.HasKey("Lock"))
        {
            //若当前关为教学关
            if (SceneManager.GetActiveScene().name == "TeachingLevel")
            {
                //存储教学关是否有效
                PlayerPrefs.SetInt("Lock", 1);
            }
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
