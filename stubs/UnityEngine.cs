// Stand-in for the Unity engine (UnityEngine): the members this project calls, and the lifecycle
// run as Unity runs it. There is no renderer, physics or scene file; the host builds the scene.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static implicit operator bool(Object o) { return o != null && !o.destroyed; }

        /// <summary>
        /// Destruction here is immediate and accepts only a GameObject, since a component fails the
        /// cast; Unity defers destruction to the end of the frame and also accepts components.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var go = (GameObject)obj;
            go.Kill();
            go.Refresh();
            go.transform.parent = null;
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        }
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        public readonly Transform transform;
        public bool activeSelf { get; private set; }

        public GameObject(string name)
        {
            this.name = name;
            activeSelf = true;
            transform = new Transform { gameObject = this };
            all.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Refresh();
        }

        internal void Refresh()
        {
            foreach (var b in components.OfType<Behaviour>().ToList()) b.Refresh();
            foreach (var child in transform.children.ToList()) child.gameObject.Refresh();
        }

        internal void Kill()
        {
            destroyed = true;
            all.Remove(this);
            foreach (var c in components) c.destroyed = true;
            foreach (var child in transform.children) child.gameObject.Kill();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            (c as Behaviour)?.Refresh();
            return c;
        }

        public T GetComponent<T>() where T : class { return components.OfType<T>().FirstOrDefault(); }

        public T GetComponentInChildren<T>() where T : class
        {
            return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public T GetComponent<T>() where T : class { return gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() where T : class { return gameObject.GetComponentInChildren<T>(); }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform parentTransform;
        /// <summary>
        /// position and localScale are plain fields here, so their parts can be assigned in place
        /// and reparenting leaves them unchanged; in Unity they are properties, and position is in
        /// world space.
        /// </summary>
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) parentTransform.children.Remove(this);
                parentTransform = value;
                if (value != null) value.children.Add(this);
                gameObject.Refresh();
            }
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled { get { return isEnabled; } set { isEnabled = value; Refresh(); } }
        internal virtual void Refresh() { }
    }

    /// <summary>Receives Awake, OnEnable, OnDisable, Start, Update and LateUpdate, found by name.</summary>
    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started, on;

        internal override void Refresh()
        {
            if (gameObject.activeInHierarchy && !awoken)
            {
                awoken = true;
                Send("Awake");
            }
            bool live = gameObject.activeInHierarchy && enabled;
            if (live != on)
            {
                on = live;
                Send(live ? "OnEnable" : "OnDisable");
            }
        }

        internal void Send(string message)
        {
            MethodInfo method;
            if (!messages.TryGetValue((GetType(), message), out method))
            {
                for (var t = GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[(GetType(), message)] = method;
            }
            method?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    /// <summary>The host's calls: what the engine itself does each frame.</summary>
    public static class Host
    {
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            var behaviours = GameObject.all.SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
            foreach (var b in behaviours.Where(b => b.on && !b.started))
            {
                b.started = true;
                b.Send("Start");
            }
            foreach (var b in behaviours) if (b.on && b.started) b.Send("Update");
            foreach (var b in behaviours) if (b.on && b.started) b.Send("LateUpdate");
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static float SqrMagnitude(Vector3 v) { return v.x * v.x + v.y * v.y + v.z * v.z; }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Returns the first active camera, whatever its tag; Unity returns the first enabled
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main { get { return FindObjectOfType<Camera>(); } }
    }

    public class AudioListener : Behaviour { }
    public class Sprite : Object { }
    public class TextAsset : Object { public string text; }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>Kept in a file so that the next start sees them; the host may point path elsewhere.</summary>
    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";

        static Dictionary<string, int> Read()
        {
            return File.Exists(path) ? File.ReadAllLines(path).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1])) : new Dictionary<string, int>();
        }

        public static int GetInt(string key, int defaultValue)
        {
            int value;
            return Read().TryGetValue(key, out value) ? value : defaultValue;
        }

        /// <summary>
        /// Each set rewrites the file at once, whereas Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value)
        {
            var prefs = Read();
            prefs[key] = value;
            File.WriteAllLines(path, prefs.Select(p => p.Key + "=" + p.Value));
        }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    public static class Application
    {
        /// <summary>
        /// Always true here; Unity reports the platform that is actually running.
        /// </summary>
        public static bool isMobilePlatform { get { return true; } }
    }

    /// <summary>Loads Resources/PATH.json, shipped beside the program.</summary>
    public static class Resources
    {
        public static T Load<T>(string path) where T : Object
        {
            // A missing file throws here, and any T other than TextAsset gives null; Unity returns
            // null for a missing asset.
            return new TextAsset { text = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json")) } as T;
        }
    }

    public static class JsonUtility
    {
        public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true }); }
    }
}
