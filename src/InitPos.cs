/*
 * Initpos moves the object named "Player" to this object's world position.
 */
using UnityEngine;

/// <summary>
/// 关卡物体（Level01..Level20）：关卡加载后把玩家放到本关的起始位置
/// </summary>
public class InitPos : MonoBehaviour
{
    public void Initpos()
    {
        GameObject.Find("Player").transform.position = transform.position;
    }
}
