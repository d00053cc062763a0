/*
 * Each button in btn_Magnify sets Gun.magnify to its index plus one, so the third button sets 3.
 * The chosen button becomes the only non-interactable one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Magnify : MonoBehaviour
{
    
    public Button[] btn_Magnify;
    
    public GunHanddle Gun;
    
    void Start()
    {
        for (int i = 0; i < btn_Magnify.Length; i++)
        {
            int magnifyNum = i+1;
            Button btn = btn_Magnify[i];
            //引発此处的btn必须会使用栈概念，但是事实会使用最后的。
            //困此参数需要单独写一个方法之后再在事件里面调这个方法。
            //让其也成为局部变量，引发栈机制。
            btn_Magnify[i].onClick.AddListener(() => { MagnifyNum(magnifyNum, btn); });

        }

    }

    void MagnifyNum(int num, Button btn)
    {
        Gun.magnify = num;
        // Only the clicked button is disabled; all the others are re-enabled, so the current
        // choice can't be pressed again.
        for (int i = 0; i < btn_Magnify.Length; i++)
        {
            if (btn_Magnify[i] != btn)
            {
                btn_Magnify[i].interactable = true;
            }
            else
            {
                btn_Magnify[i].interactable = false;
            }
        }
    }


  
}
