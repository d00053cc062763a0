/*
 * Removes the DOTweenPath component when the screen is exactly 1440 by 720 pixels; other
 * resolutions keep it.
 */
using DG.Tweening;
using UnityEngine;

public class UI : MonoBehaviour
{
    /// <summary>
    /// 二阶贝塞尔曲线
    /// </summary>
    private DOTweenPath _m_path;
    /// <summary>
    /// 新的位置
    /// </summary>
    private Vector3 _newUI;

    private void Awake()
    {
        _m_path = GetComponent<DOTweenPath>();
        if (Screen.width == 1440 && Screen.height == 720)
        {
            Destroy(_m_path);
        }
    }
}
