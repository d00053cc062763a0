/*
 * Gives a plain class a lazily created shared instance: the first read of singleton builds T under
 * a lock, and every later read returns the same object.
 */
using UnityEngine;

public class JALRITIA_Singleton<T> where T : new()
{

    private static T s_singleton = default(T);
    private static object s_objectLock = new object();

    protected JALRITIA_Singleton()
    { }

    public static T singleton
    {
        get
        {
            // The outer check skips the lock once the instance exists; the inner one stops two
            // threads that both saw null from each building a copy.
            if (s_singleton == null)
            {
                lock (s_objectLock)
                {
                    if (s_singleton == null)
                    {
                        s_singleton = default(T) == null ? new T() : default(T);
                    }
                }
            }
            return s_singleton;
        }
    }
}
