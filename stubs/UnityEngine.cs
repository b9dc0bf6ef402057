// A plain stand-in for the Unity engine, which cannot run here: only the members that the game's
// scripts call, and what a host (the example) needs to build a scene and run frames. It draws and
// plays nothing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.clock + time));
        }

        public static void print(object message)
        {
            Console.WriteLine(message);
        }

        internal void Call(string method)
        {
            GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> components = new List<Component>();
        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public void SetActive(bool value)
        {
            // Unity runs Awake and OnEnable when an object first becomes active. Here SetActive
            // only sets the flag: OnEnable is never called, and Awake waits for the next Frame or
            // Load.
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public IEnumerable<MonoBehaviour> Behaviours => components.OfType<MonoBehaviour>();
    }

    public class Transform : Component
    {
        internal Transform parent;
        readonly List<Transform> children = new List<Transform>();

        public Transform GetChild(int index) => children[index];

        public void SetParent(Transform p)
        {
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unity's Camera.main is a read-only lookup of the enabled camera tagged MainCamera. Here
        /// it is a plain field that stays as assigned.
        /// </summary>
        public static Camera main;
        public int cullingMask = -1;
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Animator : Behaviour
    {
        public string playing;

        public void Play(string stateName)
        {
            playing = stateName;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public enum KeyCode { A, J, Escape }

    public static class Input
    {
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue) => ints.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
        /// <summary>
        /// Empty here, so prefs live only in memory for the run, whereas Unity writes them to disk.
        /// </summary>
        public static void Save() { }
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(int index)
        {
            Engine.pendingLoad = index;
        }

        public static void OpenURL(string url)
        {
            Console.WriteLine("open " + url);
        }

        public static void Quit()
        {
            Engine.quit = true;
        }
    }

    // The host's side of the engine: it loads a scene through the host's builder and runs frames.
    public static class Engine
    {
        public static Action<int> BuildScene;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static bool quit;
        internal static readonly List<(MonoBehaviour who, string method, double due)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double clock;
        internal static int? pendingLoad;

        public static void Load(int index)
        {
            objects.Clear();
            invokes.Clear();
            pendingLoad = null;
            Application.loadedLevel = index;
            BuildScene(index);
            Awaken();
        }

        public static void Press(KeyCode key)
        {
            Input.down.Add(key);
        }

        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Awaken();
            var running = Active().Where(b => b.enabled).ToList();
            foreach (var b in running.Where(b => !b.started))
            {
                b.started = true;
                b.Call("Start");
            }
            foreach (var b in running)
                b.Call("Update");
            clock += Time.deltaTime;
            foreach (var due in invokes.Where(i => i.due <= clock).OrderBy(i => i.due).ToList())
            {
                invokes.Remove(due);
                due.who.Call(due.method);
            }
            // Unity reports GetKeyUp on the frame a key is released. Here every pressed key reads
            // as up during the frame after the one in which it read as down.
            Input.up = Input.down;
            Input.down = new HashSet<KeyCode>();
            if (pendingLoad is int index)
                Load(index);
        }

        static void Awaken()
        {
            foreach (var b in Active().Where(b => !b.awoken).ToList())
            {
                b.awoken = true;
                b.Call("Awake");
            }
        }

        static IEnumerable<MonoBehaviour> Active() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.Behaviours);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}
