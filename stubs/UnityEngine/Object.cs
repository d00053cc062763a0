// Stand-in for Unity's engine: Object, GameObject and the component classes, kept plain.
// No rendering, physics or layout; the messages run from EngineHost the way Unity runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message)
        {
        }
    }

    public class Object
    {
        string _name;
        internal bool destroyed;

        public virtual string name
        {
            get { return _name; }
            set { _name = value; }
        }

        // A destroyed object counts as null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = ReferenceEquals(a, null) || a.destroyed;
            bool bNull = ReferenceEquals(b, null) || b.destroyed;
            if (aNull || bNull)
            {
                return aNull && bNull;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return o != null;
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        internal void CheckAlive()
        {
            if (destroyed)
            {
                throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
            }
        }

        public static GameObject Instantiate(GameObject original)
        {
            return EngineHost.Clone(original, null);
        }

        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            return EngineHost.Clone(original, parent);
        }

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (obj != null)
            {
                EngineHost.destroyQueue.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.dontDestroy = true;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            var found = new List<T>();
            foreach (Object o in FindObjectsOfType(typeof(T)))
            {
                found.Add((T)o);
            }
            return found.ToArray();
        }

        // Only components of active objects, as in Unity.
        public static Object[] FindObjectsOfType(Type type)
        {
            // Only components are gathered, so asking for GameObject finds none, while Unity
            // returns the active GameObjects.
            var found = new List<Object>();
            foreach (GameObject go in EngineHost.objects.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    continue;
                }
                foreach (Component c in go.components)
                {
                    if (type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                    }
                }
            }
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        internal bool active = true;
        internal bool dontDestroy;
        internal readonly int serial;
        internal readonly List<Component> components = new List<Component>();

        // Every object carries a RectTransform, so UI lookups of it always succeed.
        public GameObject(string name)
        {
            this.name = name;
            serial = EngineHost.nextSerial++;
            EngineHost.objects.Add(this);
            // Unity gives a new GameObject a plain Transform; here it is a RectTransform from the
            // start.
            Attach(new RectTransform());
        }

        public Transform transform
        {
            get
            {
                CheckAlive();
                return (Transform)components[0];
            }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public bool activeSelf
        {
            get { return active; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform parent = ((Transform)components[0]).parentTransform;
                return active && !destroyed && (parent == null || parent.gameObject.activeInHierarchy);
            }
        }

        internal bool isRoot
        {
            get { return !destroyed && ((Transform)components[0]).parentTransform == null; }
        }

        public void SetActive(bool value)
        {
            CheckAlive();
            if (value == active)
            {
                return;
            }
            bool wasActive = activeInHierarchy;
            active = value;
            if (wasActive && !value)
            {
                EngineHost.Deactivate(this);
            }
            else if (activeInHierarchy)
            {
                EngineHost.Wake(this);
            }
        }

        public T GetComponent<T>()
        {
            CheckAlive();
            foreach (Component c in components)
            {
                if (c is T found)
                {
                    return found;
                }
            }
            return default(T);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            CheckAlive();
            T c = new T();
            Attach(c);
            if (c is MonoBehaviour b && !EngineHost.building && activeInHierarchy)
            {
                EngineHost.WakeOne(b);
            }
            return c;
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public static GameObject Find(string name)
        {
            // Only exact names match; Unity's Find also takes a path with a parent and child
            // joined by a slash.
            foreach (GameObject go in EngineHost.objects)
            {
                if (go.name == name && go.activeInHierarchy)
                {
                    return go;
                }
            }
            return null;
        }

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no component answers passes silently here, while Unity's default
            // RequireReceiver option logs an error.
            CheckAlive();
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    EngineHost.Send(b, methodName, value);
                }
            }
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public override string name
        {
            get { return go.name; }
            set { go.name = value; }
        }

        public GameObject gameObject
        {
            get
            {
                CheckAlive();
                return go;
            }
        }

        public Transform transform
        {
            get { return gameObject.transform; }
        }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }
    }

    public class Behaviour : Component
    {
        [SerializeField]
        bool m_Enabled = true;

        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    EngineHost.EnabledChanged(this);
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, onEnabled, started;

        public void StartCoroutine(IEnumerator routine)
        {
            // Nothing is returned and no method-name form exists, while Unity's StartCoroutine
            // returns a Coroutine handle and has a string overload.
            EngineHost.StartRoutine(this, routine);
        }

        public void StopCoroutine(IEnumerator routine)
        {
            EngineHost.routines.RemoveAll(r => r.owner == this && r.body == routine);
        }

        public void StopAllCoroutines()
        {
            EngineHost.routines.RemoveAll(r => r.owner == this);
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public enum Space
    {
        World,
        Self
    }

    public class Transform : Component
    {
        [SerializeField]
        Vector3 m_Position;
        [SerializeField]
        Vector3 m_LocalScale = Vector3.one;
        [SerializeField]
        Vector3 m_Euler;

        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform parent
        {
            get { return parentTransform; }
        }

        public Transform root
        {
            get { return parentTransform == null ? this : parentTransform.root; }
        }

        public Transform GetChild(int index)
        {
            // An index out of range throws the list's ArgumentOutOfRangeException, where Unity
            // throws a UnityException saying the child is out of bounds.
            return children[index];
        }

        // Re-parents without waking or disabling anything: hosts build hierarchies with it.
        public void SetParent(Transform newParent)
        {
            if (parentTransform != null)
            {
                parentTransform.children.Remove(this);
            }
            parentTransform = newParent;
            if (newParent != null)
            {
                newParent.children.Add(this);
            }
        }

        // World position, stored as it is set: parents do not move their children.
        public Vector3 position
        {
            get { return m_Position; }
            set { m_Position = value; }
        }

        public Vector3 localScale
        {
            get { return m_LocalScale; }
            set { m_LocalScale = value; }
        }

        // Turns add up axis by axis, in either space.
        public Vector3 eulerAngles
        {
            get { return m_Euler; }
        }

        public void Rotate(Vector3 eulers)
        {
            m_Euler = m_Euler + eulers;
        }

        public void Rotate(Vector3 eulers, Space relativeTo)
        {
            Rotate(eulers);
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;
    }
}
