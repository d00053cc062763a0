// Stand-in for Unity's engine: the Android Java bridge. Every call reaches the stand-in of the
// game's Java layer (JavaLayer).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        public void Call(string methodName, params object[] args)
        {
            JavaLayer.Receive(methodName, args.Length > 0 ? (string)args[0] : null);
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }

        public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
        {
            return new T();
        }
    }
}
