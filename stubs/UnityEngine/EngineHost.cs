// Stand-in for Unity's engine: the host's part (frames, taps, keys, scenes) and the world it runs,
// with Unity's message order. Scenes are registered builders, since scene files are engine data.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<Action> nextFrame = new List<Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static HashSet<KeyCode> keysPressed = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
        internal static int nextSerial, frame;
        internal static double clock;
        internal static bool building;
        internal static string activeScene = "", pendingScene;
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        public static bool QuitCalled { get; private set; }

        public static void RegisterScene(string name, Action builder)
        {
            scenes[name] = builder;
        }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        // Input.GetKeyDown is true for it in the next frame.
        public static void Press(KeyCode key)
        {
            keysPressed.Add(key);
        }

        // A finger on the button: fires only when it is shown, enabled and interactable.
        public static bool Tap(Button button)
        {
            if (button == null || !button.gameObject.activeInHierarchy || !button.enabled || !button.interactable)
            {
                return false;
            }
            Guard(button.onClick.Invoke);
            return true;
        }

        /// <summary>
        /// FixedUpdate is sent exactly once per Frame, just before Update, whatever the step
        /// length. Unity runs it on its fixed timestep, zero or more times per frame. LateUpdate is
        /// never sent here, though Unity sends it after Update.
        /// </summary>
        public static void Frame(float seconds)
        {
            frame++;
            clock += seconds;
            Time.deltaTime = seconds;
            keysDown = keysPressed;
            keysPressed = new HashSet<KeyCode>();

            Action[] answers = nextFrame.ToArray();
            nextFrame.Clear();
            foreach (Action answer in answers)
            {
                Guard(answer);
            }
            foreach (MonoBehaviour b in Behaviours())
            {
                if (b.onEnabled && !b.started)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            foreach (string message in new[] { "FixedUpdate", "Update" })
            {
                foreach (MonoBehaviour b in Behaviours())
                {
                    if (b.onEnabled && b.started)
                    {
                        Send(b, message);
                    }
                }
            }
            foreach (Routine r in routines.ToArray())
            {
                if (routines.Contains(r) && r.Ready())
                {
                    Step(r);
                }
            }
            EndOfFrame();
        }

        // The game closes, as in Unity: every object is destroyed (each OnDestroy runs), then PlayerPrefs are written.
        public static void Quit()
        {
            // Unlike Unity, no OnApplicationQuit message is sent before the objects are destroyed.
            QuitCalled = true;
            DestroyAll();
            PlayerPrefs.Save();
        }

        // A new start: destroys every object, clears scenes, time, keys and the Java layer's record;
        // PlayerPrefs are read again from their file.
        public static void Reset()
        {
            DestroyAll();
            objects.Clear();
            destroyQueue.Clear();
            routines.Clear();
            nextFrame.Clear();
            loads.Clear();
            scenes.Clear();
            keysPressed.Clear();
            keysDown.Clear();
            frame = 0;
            clock = 0;
            Time.deltaTime = 0;
            activeScene = "";
            pendingScene = null;
            QuitCalled = false;
            PlayerPrefs.Clear();
            AudioListener.volume = 1;
            QualitySettings.SetQualityLevel(5);
            SetScreen(1920, 1080);
            Debug.logger.logEnabled = true;
            JavaLayer.Clear();
        }

        static void DestroyAll()
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.isRoot)
                {
                    DestroyNow(go);
                }
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            foreach (GameObject go in objects.ToArray())
            {
                foreach (Component c in go.components.ToArray())
                {
                    if (c is MonoBehaviour b && !b.destroyed)
                    {
                        yield return b;
                    }
                }
            }
        }

        static void EndOfFrame()
        {
            while (destroyQueue.Count > 0)
            {
                Object[] doomed = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (Object o in doomed)
                {
                    DestroyNow(o);
                }
            }
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                SwitchScene(name);
                return;
            }
            AsyncOperation load = loads.Find(op => op.allowSceneActivation);
            if (load != null)
            {
                loads.Remove(load);
                SwitchScene(load.sceneName);
                load.progress = 1;
                load.isDone = true;
            }
        }

        static void SwitchScene(string name)
        {
            foreach (GameObject go in objects.ToArray())
            {
                if (go.isRoot && !go.dontDestroy)
                {
                    DestroyNow(go);
                }
            }
            loads.Clear();
            activeScene = name;
            int first = nextSerial;
            building = true;
            Guard(scenes[name]);
            building = false;
            foreach (GameObject go in objects.ToArray())
            {
                if (go.serial >= first && go.isRoot)
                {
                    Wake(go);
                }
            }
        }

        internal static void LoadScene(string name, AsyncOperation op)
        {
            if (!scenes.ContainsKey(name))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            if (op == null)
            {
                pendingScene = name;
                return;
            }
            op.sceneName = name;
            op.progress = 0.9f;
            loads.Add(op);
        }

        // Awake then OnEnable, component by component, parents before children.
        internal static void Wake(GameObject go)
        {
            if (building || !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components.ToArray())
            {
                if (!go.activeInHierarchy)
                {
                    return;
                }
                if (c is MonoBehaviour b)
                {
                    WakeOne(b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (go.activeInHierarchy && child.go.activeInHierarchy)
                {
                    Wake(child.go);
                }
            }
        }

        internal static void WakeOne(MonoBehaviour b)
        {
            if (!b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
            if (b.go.activeInHierarchy && b.enabled && !b.onEnabled && !b.destroyed)
            {
                b.onEnabled = true;
                Send(b, "OnEnable");
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Component c in go.components.ToArray())
            {
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    routines.RemoveAll(r => r.owner == b);
                }
            }
            foreach (Transform child in go.transform.children.ToArray())
            {
                if (child.go.active)
                {
                    Deactivate(child.go);
                }
            }
        }

        static void Disable(MonoBehaviour b)
        {
            if (b.onEnabled)
            {
                b.onEnabled = false;
                Send(b, "OnDisable");
            }
        }

        internal static void EnabledChanged(Behaviour behaviour)
        {
            if (behaviour is MonoBehaviour b && b.awoken && b.go.activeInHierarchy)
            {
                if (b.enabled)
                {
                    WakeOne(b);
                }
                else
                {
                    Disable(b);
                }
            }
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            // A Transform passed in on its own is skipped without any message, where Unity logs an
            // error that a Transform cannot be destroyed.
            if (o is GameObject go)
            {
                foreach (Component c in go.components.ToArray())
                {
                    DestroyNow(c);
                }
                foreach (Transform child in go.transform.children.ToArray())
                {
                    DestroyNow(child.go);
                }
                go.transform.SetParent(null);
                go.destroyed = true;
                go.components[0].destroyed = true;
                objects.Remove(go);
            }
            else if (!(o is Transform))
            {
                Component c = (Component)o;
                if (c is MonoBehaviour b)
                {
                    Disable(b);
                    if (b.awoken)
                    {
                        Send(b, "OnDestroy");
                    }
                    routines.RemoveAll(r => r.owner == b);
                }
                c.destroyed = true;
                c.go.components.Remove(c);
            }
        }

        internal static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<Object, Object>();
            GameObject copy = CloneTree(original, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is Component)
                {
                    CopyFields(pair.Key, pair.Value, map);
                }
            }
            copy.name = original.name + "(Clone)";
            copy.transform.SetParent(parent);
            if (copy.activeInHierarchy)
            {
                Wake(copy);
            }
            return copy;
        }

        static GameObject CloneTree(GameObject original, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.active = original.active;
            map[original] = copy;
            map[original.components[0]] = copy.components[0];
            foreach (Component c in original.components.GetRange(1, original.components.Count - 1))
            {
                var made = (Component)Activator.CreateInstance(c.GetType());
                copy.Attach(made);
                map[c] = made;
            }
            foreach (Transform child in original.transform.children)
            {
                CloneTree(child.go, map).transform.SetParent(copy.transform);
            }
            return copy;
        }

        // Unity's serialization: public and [SerializeField] fields, [Serializable] values copied,
        // references into the copied hierarchy pointed at the copy.
        static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != null; t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serialized(f.FieldType))
                    {
                        f.SetValue(to, CopyValue(f.GetValue(from), map));
                    }
                }
            }
        }

        static bool Serialized(Type t)
        {
            if (t.IsArray)
            {
                return Serialized(t.GetElementType());
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return Serialized(t.GetGenericArguments()[0]);
            }
            return !typeof(Delegate).IsAssignableFrom(t) && (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.IsDefined(typeof(SerializableAttribute), false));
        }

        static object CopyValue(object value, Dictionary<Object, Object> map)
        {
            // A null field of a [Serializable] class or array type stays null in the copy, whereas
            // Unity's serializer gives the clone a fresh instance or an empty array.
            if (value == null || value is string || value.GetType().IsValueType)
            {
                return value;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out Object mapped) ? mapped : o;
            }
            if (value is Array array)
            {
                var copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(CopyValue(array.GetValue(i), map), i);
                }
                return copy;
            }
            if (value is IList list)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list)
                {
                    copy.Add(CopyValue(item, map));
                }
                return copy;
            }
            object made = Activator.CreateInstance(value.GetType());
            CopyFields(value, made, map);
            return made;
        }

        // Calls a message found by name on the class or its bases, private ones too; an exception is logged.
        internal static void Send(MonoBehaviour b, string message, object value = null)
        {
            string key = b.GetType().FullName + "." + message;
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                for (Type t = b.GetType(); t != null && method == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == message && m.GetParameters().Length <= 1)
                        {
                            method = m;
                            break;
                        }
                    }
                }
                messages[key] = method;
            }
            if (method != null)
            {
                object[] args = method.GetParameters().Length == 0 ? null : new[] { value };
                Guard(() => method.Invoke(b, args));
            }
        }

        static void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Debug.LogError(e is TargetInvocationException && e.InnerException != null ? e.InnerException : e);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            var r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Step(r);
        }

        static void Step(Routine r)
        {
            bool more = false;
            Guard(() => more = r.body.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.wait = r.body.Current;
            r.frame = frame;
            // WaitForSecondsRealtime is timed on the same clock as WaitForSeconds, and that clock
            // only advances through Frame. Unity times it by unscaled real time.
            float seconds = r.wait is WaitForSeconds ws ? ws.seconds : r.wait is WaitForSecondsRealtime wr ? wr.seconds : 0;
            r.until = clock + seconds;
        }

        internal sealed class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public object wait;
            public int frame;
            public double until;

            public bool Ready()
            {
                if (frame >= EngineHost.frame || clock < until - 1e-6)
                {
                    return false;
                }
                // A yielded IEnumerator, or any object other than AsyncOperation and WWW, resumes
                // on the next frame, while Unity runs a yielded nested coroutine to its end before
                // resuming.
                if (wait is AsyncOperation op)
                {
                    return op.isDone;
                }
                return !(wait is WWW www) || www.isDone;
            }
        }
    }
}
