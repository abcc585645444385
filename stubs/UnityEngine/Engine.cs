// Stand-in for the Unity engine, so that the game's scripts build and run here: no renderer, no scenes, no editor, no
// physics. It keeps the game objects in one list, calls the scripts' messages (Awake, OnEnable, Start, Update) by
// reflection as Unity does, runs Invoke on scaled time, and keeps PlayerPrefs in memory. The host (example/, tests)
// builds the objects and drives the frames through Engine.RunFrame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();

        // One frame of the given length: Start for the scripts not started yet, Update on every active one, then the
        // Invokes now due.
        public static void RunFrame(float seconds)
        {
            Time.unscaledDeltaTime = seconds;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live())
            {
                if (!b.started && b.gameObject.activeSelf && !b.destroyed)
                {
                    b.started = true;
                    Component.Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Live())
            {
                if (b.gameObject.activeSelf && !b.destroyed) Component.Call(b, "Update");
            }
            foreach (var due in invokes.Where(i => i.time <= Time.time).OrderBy(i => i.time).ToList())
            {
                invokes.Remove(due);
                if (!due.target.destroyed) Component.Call(due.target, due.method);
            }
        }

        // A fresh start: no objects, time at 0, PlayerPrefs empty, no recorded Android calls or answers, scene 0.
        public static void Clear()
        {
            foreach (GameObject g in GameObject.all.ToArray()) Object.Destroy(g);
            invokes.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.calls.Clear();
            AndroidJavaObject.returns.Clear();
            SceneManager.active = 0;
        }

        static List<MonoBehaviour> Live()
        {
            return GameObject.all.Where(g => g.activeSelf).SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
        }
    }

    public class Object
    {
        internal bool destroyed;
        public string name;

        public static void Destroy(Object obj)
        {
            // Takes effect at once here, and the object leaves the list that Find and RunFrame
            // use; Unity delays destruction until after the current Update loop.
            obj.destroyed = true;
            if (obj is GameObject g)
            {
                GameObject.all.Remove(g);
                foreach (Component c in g.components) c.destroyed = true;
                foreach (Transform child in g.transform.children.ToArray()) Destroy(child.gameObject);
            }
        }

        /// <summary>
        /// Does nothing here; in Unity it keeps the object through a scene load, while here
        /// LoadScene destroys nothing anyway.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
        }

        static bool Dead(Object o)
        {
            return (object)o == null || o.destroyed;
        }

        public static implicit operator bool(Object o)
        {
            return !Dead(o);
        }

        public static bool operator ==(Object a, Object b)
        {
            return Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }

    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            all.Add(this);
            transform = Array.IndexOf(components, typeof(RectTransform)) < 0 ? AddComponent<Transform>() : AddComponent<RectTransform>();
        }

        public static GameObject Find(string name)
        {
            // Matches the name against activeSelf only, so a child of an inactive parent is found,
            // which Unity's Find, which also takes paths, would not return.
            return all.Find(g => g.activeSelf && g.name == name);
        }

        // The first activation calls Awake, every activation OnEnable, of each component.
        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable here, unlike Unity, and activation wakes only this
            // object's components, not those of its children.
            if (value == activeSelf || destroyed) return;
            activeSelf = value;
            foreach (Component c in components.ToArray())
            {
                if (activeSelf) c.Wake();
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (activeSelf) c.Wake();
            return c;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        // Calls that public method on the object's components: a button press, or the Android side's UnitySendMessage.
        public void SendMessage(string methodName)
        {
            bool received = false;
            // Only public methods are called here; Unity's SendMessage reaches private ones too.
            foreach (Component c in components.ToArray()) received |= Component.Call(c, methodName, BindingFlags.Public);
            if (!received) Debug.Log("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(transform, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.gameObject.activeSelf) return;
            found.AddRange(t.gameObject.components.OfType<T>());
            foreach (Transform child in t.children) Collect(child, includeInactive, found);
        }

        internal void Wake()
        {
            if (!awoken)
            {
                awoken = true;
                Call(this, "Awake");
            }
            if (gameObject.activeSelf && !destroyed) Call(this, "OnEnable");
        }

        internal static bool Call(Component target, string method, BindingFlags visibility = BindingFlags.NonPublic | BindingFlags.Public)
        {
            MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | visibility, null, Type.EmptyTypes, null);
            m?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
            return m != null;
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Time.time + time));
        }

        public static void print(object message)
        {
            Debug.Log(message);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 position;
        public Transform parent { get; private set; }

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }

        public Transform Find(string n)
        {
            return children.Find(c => c.gameObject.name == n);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect;
    }

    public struct Rect
    {
        public float width;
        public float height;
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1080 here; in Unity it is the real screen height in pixels.
        /// </summary>
        public static int height => 1080;
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Held in memory only; Unity also stores PlayerPrefs on disk between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key)
        {
            return ints.TryGetValue(key, out int v) ? v : 0;
        }

        public static void SetInt(string key, int value)
        {
            ints[key] = value;
        }

        public static void DeleteAll()
        {
            ints.Clear();
        }
    }

    public sealed class HideInInspector : Attribute
    {
    }

    public sealed class TooltipAttribute : Attribute
    {
        public readonly string tooltip;

        public TooltipAttribute(string tooltip)
        {
            this.tooltip = tooltip;
        }
    }

    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture;
    }

    public class Font : Object
    {
    }
}
