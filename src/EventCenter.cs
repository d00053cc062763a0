/*
 * Keeps one multicast delegate per M_EventType in a static table that every caller shares for the
 * life of the process. Each AddListener overload merges its callback into the entry, and each
 * RemoveListener takes it out and drops the entry once it is empty. Each Broadcast overload
 * fetches the entry as the delegate type that matches its own arguments and invokes it if one is
 * found.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 事件中心：面板之间用 M_EventType 收发消息
/// </summary>
public static class EventCenter
{
    /// <summary>
    /// All listeners of one event must have the same CallBack type, because Delegate.Combine throws
    /// ArgumentException when the two delegates differ in type.
    /// </summary>
    private static Dictionary<M_EventType, Delegate> m_EventTable = new Dictionary<M_EventType, Delegate>();

    private static void OnListenerAdding(M_EventType eventType, Delegate callBack)
    {
        Delegate d;
        m_EventTable.TryGetValue(eventType, out d);
        // A missing key leaves d null, and Combine(null, callBack) returns callBack alone. Adding
        // the same callback twice lists it twice, so a broadcast runs it twice.
        m_EventTable[eventType] = Delegate.Combine(d, callBack);
    }

    private static void OnListenerRemoved(M_EventType eventType, Delegate callBack)
    {
        Delegate d;
        if (m_EventTable.TryGetValue(eventType, out d))
        {
            // Remove takes out only the last matching occurrence, and a callback that was never
            // added leaves d unchanged.
            d = Delegate.Remove(d, callBack);
            //没有监听者了就移除这个事件
            if (d == null)
            {
                m_EventTable.Remove(eventType);
            }
            else
            {
                m_EventTable[eventType] = d;
            }
        }
    }

    //取出该事件的监听者，没有人监听时为 null
    private static T GetCallBack<T>(M_EventType eventType) where T : class
    {
        Delegate d;
        m_EventTable.TryGetValue(eventType, out d);
        // The as cast gives null when the stored delegate has another CallBack shape, so a
        // Broadcast whose argument types differ from the listeners' calls nothing and raises no
        // error.
        return d as T;
    }

    #region 添加监听
    public static void AddListener(M_EventType eventType, CallBack callBack)
    {
        OnListenerAdding(eventType, callBack);
    }

    public static void AddListener<T>(M_EventType eventType, CallBack<T> callBack)
    {
        OnListenerAdding(eventType, callBack);
    }

    public static void AddListener<T, X>(M_EventType eventType, CallBack<T, X> callBack)
    {
        OnListenerAdding(eventType, callBack);
    }

    public static void AddListener<T, X, Y, Z>(M_EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerAdding(eventType, callBack);
    }
    #endregion

    #region 移除监听
    public static void RemoveListener(M_EventType eventType, CallBack callBack)
    {
        OnListenerRemoved(eventType, callBack);
    }

    public static void RemoveListener<T>(M_EventType eventType, CallBack<T> callBack)
    {
        OnListenerRemoved(eventType, callBack);
    }

    public static void RemoveListener<T, X>(M_EventType eventType, CallBack<T, X> callBack)
    {
        OnListenerRemoved(eventType, callBack);
    }

    public static void RemoveListener<T, X, Y, Z>(M_EventType eventType, CallBack<T, X, Y, Z> callBack)
    {
        OnListenerRemoved(eventType, callBack);
    }
    #endregion

    #region 广播
    public static void Broadcast(M_EventType eventType)
    {
        CallBack callBack = GetCallBack<CallBack>(eventType);
        if (callBack != null)
        {
            callBack();
        }
    }

    public static void Broadcast<T>(M_EventType eventType, T arg)
    {
        CallBack<T> callBack = GetCallBack<CallBack<T>>(eventType);
        if (callBack != null)
        {
            callBack(arg);
        }
    }

    public static void Broadcast<T, X>(M_EventType eventType, T arg1, X arg2)
    {
        CallBack<T, X> callBack = GetCallBack<CallBack<T, X>>(eventType);
        if (callBack != null)
        {
            callBack(arg1, arg2);
        }
    }

    public static void Broadcast<T, X, Y, Z>(M_EventType eventType, T arg1, X arg2, Y arg3, Z arg4)
    {
        CallBack<T, X, Y, Z> callBack = GetCallBack<CallBack<T, X, Y, Z>>(eventType);
        if (callBack != null)
        {
            callBack(arg1, arg2, arg3, arg4);
        }
    }
    #endregion
}
