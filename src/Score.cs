using UnityEngine;

/// <summary>
/// 关卡分数，挂在 "Score" 物体上；击中目标的枪械脚本增加它
/// </summary>
public class Score : MonoBehaviour
{
    //当前分数
    public float _toNumber;
}
