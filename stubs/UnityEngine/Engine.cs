// Stand-in for the Unity engine (Unity is not rebuilt): objects, components and the life cycle
// that the scripts rely on (Awake, OnEnable, Start, Update, OnGUI, OnDisable, coroutines, Invoke),
// plus the host side that the example and the tests use to build scenes, run frames and click.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class Object
    {
        private string objectName = string.Empty;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>
        /// Unity keeps only root objects, or components on them; this stub marks any object, and
        /// LoadScene then keeps that object and everything below it.
        /// </summary>
        public static void DontDestroyOnLoad(Object target)
        {
            (target is Component c ? c.gameObject : (GameObject)target).kept = true;
        }

        public static T FindObjectOfType<T>()
        {
            return GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).FirstOrDefault();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public class Component : Object
    {
        internal bool awoken;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() => gameObject.GetComponentInChildren<T>();
    }

    public class Behaviour : Component
    {
        private bool enabledR = true;
        internal bool live, started;

        public bool enabled
        {
            get => enabledR;
            set
            {
                enabledR = value;
                if (value && awoken && gameObject.activeInHierarchy) Host.Enable(this);
                if (!value) Host.Disable(this);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Host.AddTimer(this, methodName, time);
        /// <summary>
        /// Unity refuses to start a coroutine on an inactive object and logs an error. This stub
        /// runs the routine's first step at once anyway.
        /// </summary>
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
    }

    public class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal int frame;
        internal double at;
        internal bool endOfFrame;
        internal WWW www;
    }

    public class Transform : Component
    {
        private Transform parentR;
        internal readonly List<Transform> children = new List<Transform>();
        /// <summary>
        /// This is a plain stored value, unlike Unity's world position: moving or changing the
        /// parent never changes it.
        /// </summary>
        public Vector3 position { get; set; }

        public Transform parent
        {
            get => parentR;
            set
            {
                parentR?.children.Remove(this);
                parentR = value;
                value?.children.Add(this);
            }
        }

        internal IEnumerable<GameObject> Subtree() => new[] { gameObject }.Concat(children.SelectMany(c => c.Subtree()));
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool kept, alive = true;

        /// <summary>
        /// Any string is accepted here, unlike Unity, whose tag setter throws for a tag not defined
        /// in the project.
        /// </summary>
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            all.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            List<GameObject> wasActive = transform.Subtree().Where(g => g.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (GameObject go in transform.Subtree().ToList())
            {
                if (go.activeInHierarchy && !wasActive.Contains(go)) Host.Activate(go);
                if (!go.activeInHierarchy && wasActive.Contains(go)) Host.Deactivate(go);
            }
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (activeInHierarchy) Host.Activate(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        /// <summary>
        /// Unity's GetComponentInChildren() skips components on inactive objects by default; this
        /// stub searches the whole subtree, inactive objects included.
        /// </summary>
        public T GetComponentInChildren<T>() => transform.Subtree().SelectMany(g => g.components.OfType<T>()).FirstOrDefault();

        /// <summary>
        /// Unity throws for a tag not defined in the project; this stub matches any string and
        /// gives null when nothing is found.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => all.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
    }

    public static class Time
    {
        public static float timeScale = 1;
    }

    // Host side: not Unity API, the least that lets a program play the host's part.
    public static class Host
    {
        private const float frameTime = 0.05f;
        private static bool loading;
        private static int frame;
        private static double clock;
        private static Vector2? click;
        private static readonly List<Coroutine> routines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, double at)> timers = new List<(MonoBehaviour, string, double)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        // Builds a scene as the engine loads one: every object is in place before the first Awake.
        public static void Build(Action build)
        {
            loading = true;
            try { build(); }
            finally { loading = false; }
            foreach (GameObject go in GameObject.all.ToList())
            {
                if (go.activeInHierarchy) Activate(go);
            }
        }

        internal static void LoadScene(Action sceneLoaded)
        {
            foreach (GameObject go in GameObject.all.Where(g => !Ancestors(g).Append(g).Any(a => a.kept)).ToList())
            {
                Remove(go);
            }
            Build(sceneLoaded);
        }

        private static IEnumerable<GameObject> Ancestors(GameObject go)
        {
            for (Transform t = go.transform.parent; t != null; t = t.parent) yield return t.gameObject;
        }

        private static void Remove(GameObject go)
        {
            Deactivate(go);
            go.alive = false;
            GameObject.all.Remove(go);
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.0001f; t += frameTime) Frame();
        }

        public static void Frame()
        {
            frame++;
            clock += frameTime * Time.timeScale;
            foreach (Behaviour b in Live()) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            foreach (Behaviour b in Live()) if (b.live && b.started) Call(b, "Update");
            foreach (var timer in timers.Where(t => t.at <= clock + 1e-6).ToList())
            {
                timers.Remove(timer);
                if (timer.owner.gameObject.alive) Call(timer.owner, timer.method);
            }
            RunRoutines(false);
            foreach (Behaviour b in Live()) if (b.live && b.started) Call(b, "OnGUI");
            click = null;
            RunRoutines(true);
        }

        // A tap at a screen point: the next GUI.Button whose Rect holds it returns true.
        public static void Click(float x, float y) => click = new Vector2(x, y);

        internal static bool ClickIn(Rect rect)
        {
            if (click == null || !rect.Contains(click.Value)) return false;
            click = null;
            return true;
        }

        // Finds a live object by name, active or not (scenes name their objects uniquely).
        public static GameObject Find(string name) => GameObject.all.First(g => g.name == name);
        public static T Find<T>(string name) => Find(name).GetComponent<T>();

        // A player's tap on a UI button during the next frame; only a shown button takes it.
        public static void Press(string buttonName)
        {
            Frame();
            GameObject go = Find(buttonName);
            if (!go.activeInHierarchy) throw new InvalidOperationException(buttonName + " is not shown");
            go.GetComponent<UI.Button>().onClick.Invoke();
        }

        // A fresh start: no objects, time 0, no saved data, a fresh device.
        public static void Reset()
        {
            foreach (GameObject go in GameObject.all.ToList()) Remove(go);
            routines.Clear();
            timers.Clear();
            clock = 0;
            frame = 0;
            Time.timeScale = 1;
            click = null;
            PlayerPrefs.DeleteAll();
            foreach (string file in Directory.GetFiles(Application.persistentDataPath)) File.Delete(file);
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            SceneManagement.SceneManager.Reset();
            GoogleMobileAd.Reset();
            AppodealAds.Unity.Api.Appodeal.Reset();
            DeviceNotifications.LocalNotifications.scheduled.Clear();
        }

        private static List<Behaviour> Live() => GameObject.all.SelectMany(g => g.components.OfType<Behaviour>()).Where(b => b.live).ToList();

        internal static void Activate(GameObject go)
        {
            if (loading) return;
            foreach (Component c in go.components.ToList())
            {
                if (!go.activeInHierarchy) return;
                if (!c.awoken) { c.awoken = true; Call(c, "Awake"); }
                if (c is Behaviour b && b.enabled && go.activeInHierarchy) Enable(b);
            }
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (Behaviour b in go.components.OfType<Behaviour>().ToList()) Disable(b);
        }

        internal static void Enable(Behaviour b)
        {
            if (b.live || loading) return;
            b.live = true;
            Call(b, "OnEnable");
        }

        internal static void Disable(Behaviour b)
        {
            if (!b.live) return;
            b.live = false;
            Call(b, "OnDisable");
        }

        internal static void AddTimer(MonoBehaviour owner, string method, float time) => timers.Add((owner, method, clock + time));

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            Step(c);
            return c;
        }

        private static void Step(Coroutine c)
        {
            routines.Remove(c);
            if (!c.routine.MoveNext()) return;
            object wait = c.routine.Current;
            c.frame = frame + 1;
            c.at = wait is WaitForSeconds w ? clock + w.seconds - 1e-6 : 0;
            c.endOfFrame = wait is WaitForEndOfFrame;
            c.www = wait as WWW;
            routines.Add(c);
        }

        private static void RunRoutines(bool endOfFrame)
        {
            foreach (Coroutine c in routines.ToList())
            {
                if (!c.owner.gameObject.alive || !c.owner.gameObject.activeInHierarchy) routines.Remove(c);
                else if (endOfFrame ? c.endOfFrame : !c.endOfFrame && frame >= c.frame && clock >= c.at && (c.www == null || c.www.isDone)) Step(c);
            }
        }

        private static void Call(Object target, string name)
        {
            Type type = target.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo method))
            {
                for (Type t = type; t != null && method == null; t = t.BaseType)
                {
                    method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                }
                methods[(type, name)] = method;
            }
            try { method?.Invoke(target, null); }
            catch (TargetInvocationException e) { ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }
    }
}
