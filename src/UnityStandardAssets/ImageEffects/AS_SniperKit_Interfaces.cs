using System;
using System.Collections.Generic;
using UnityEngine;

public static class AS_SniperKit
{
    //script that contains most of the player setting
    public static AS_Environment Environment;
}

/// <summary>
/// Enum object that determinates that direction of the touch
/// </summary>
public enum ButtonTypes
{
    NotDefined,
    Previous,
    Next
}

// 回调类型
public delegate void CallBack();
/// <summary>
/// One delegate per argument count, up to five. A listener must match the argument types of its
/// broadcast: UIInit carries four GameObjects, AddGold carries an int.
/// </summary>
public delegate void CallBack<T>(T arg);
public delegate void CallBack<T, X>(T arg1, X arg2);
public delegate void CallBack<T, X, Y>(T arg1, X arg2, Y arg3);
public delegate void CallBack<T, X, Y, Z>(T arg1, X arg2, Y arg3, Z arg4);
public delegate void CallBack<T, X, Y, Z, W>(T arg1, X arg2, Y arg3, Z arg4, W arg5);
/// <summary>
/// A distinct type from CallBack despite the similar name. The two cannot be used interchangeably.
/// </summary>
public delegate void Callback();

//枚举
public enum M_EventType
{
    /// <summary>
    /// Listeners and broadcasts are matched by these members. Adding, removing or reordering
    /// members changes their underlying int values.
    /// </summary>
    AddGold,//使角色加金币
    TipOpen,//提示框开启
    TipClose,//提示框关闭
    Setting,//开启设置界面
    SelectLevel,//选择关卡
    UIMove,//角色uI界面移动
    UIInit,//角色uI界面移动数据消息
    UIFunctionMove,//角色uI界面机能移动，在游戏界面上方，将其存储数据，设置游戏界面移动位置
    UIFunctionClose,//角色uI界面机能关闭，
    EquipUse,//装备使用
    CloseUIPage,//游戏界面打开前，将其他界面全部关闭
    CloseMessage,//游戏界面打开后，将所有应当关闭的东西关闭
    OpenMessage,//当前界面返回时，获取当前界面应当开启的状态
    PlayingUIEffect,//打开游戏界面是，显示游戏界面的所有图
    AddExp, //添加经验
    Score,//用于获取UI分数
    PlayingGold,//游戏界面中的金币
    PlayingLevel,//游戏界面中关卡数
    AddExpEffect,//用于使经验条中经验自增的特效
    RdeEnmeies,//用于让丧失的移动方法的敌人，重新走表演路线的，开启其表演
}

/// <summary>
/// The event enumerator for notice
/// </summary>
public enum NoticeState
{
    /// <summary>
    /// The values are explicit, so reordering the members does not change them.
    /// </summary>
    NoticeInit = 0,
    NoticeEnd = 1,

    Gift = 2,

    HW = 3
}

/// <summary>
/// Determines what notice needs to appear
/// </summary>
public enum NoticeType
{
    Common,

    Discounts,
}

/// <summary>
/// List of touch position values.
/// </summary>
public enum TouchPosition
{
    /// <summary>
    /// The values are explicit, so reordering the members does not change them.
    /// </summary>
    Top = 0,

    Middle = 1,

    Bottom = 2,

    TopLeft = 3,

    TopRight = 4,

    MiddleLeft = 5,

    MiddleRight = 6,
    BottomLeft = 7,

    BottomRight = 8
}

internal struct casthit
{
    //index part of the structure which stores id
    public int index;

    //distance where the ray cast intersected with the collider
    public float distance;

    //returns the name of the cast hit
    public string name;
}

namespace UnityStandardAssets.ImageEffects
{
    /// <summary>
    /// The values are explicit, so reordering the members does not change them.
    /// </summary>
    public enum AAMode
    {
        FXAA2 = 0,
        FXAA3Console = 1,
        FXAA1PresetA = 2,
        FXAA1PresetB = 3,
        NFAA = 4,
        SSAA = 5,
        DLAA = 6,
    }

    public enum BloomScreenBlendMode
    {
        Screen = 0,
        Add = 1,
    }

    public enum HDRBloomMode
    {
        Auto = 0,
        On = 1,
        Off = 2,
    }

    public enum LensflareStyle34
    {
        Ghosting = 0,
        Anamorphic = 1,
        Combined = 2,
    }

    public enum TweakMode34
    {
        Basic = 0,
        Complex = 1,
    }
}
