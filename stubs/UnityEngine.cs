// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement). It is
// not Unity: a plain object model and player loop that lets the game's scripts run outside the
// engine. Nothing is drawn, played or simulated; the example and the tests drive the frames
// (PlayerLoop.Frame, 60 a second) and play the physics' part. The build order and version are read
// from ProjectSettings/ProjectSettings.txt.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T FindObjectOfType<T>() where T : Object => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Object =>
            PlayerLoop.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = new RectTransform { gameObject = this };
            PlayerLoop.objects.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public T GetComponent<T>() where T : class => GetComponent(typeof(T)) as T;

        public Component GetComponent(Type type) =>
            type.IsInstanceOfType(transform) ? transform : components.FirstOrDefault(type.IsInstanceOfType);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (activeInHierarchy) PlayerLoop.Awake(component);
            return component;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            var wasActive = Subtree().Where(o => o.activeInHierarchy).ToList();
            activeSelf = value;
            foreach (var o in Subtree())
            {
                foreach (var component in o.components.ToList())
                {
                    if (o.activeInHierarchy) PlayerLoop.Awake(component);
                    else if (wasActive.Contains(o)) PlayerLoop.Disable(component);
                }
            }
        }

        IEnumerable<GameObject> Subtree() =>
            new[] { this }.Concat(Enumerable.Range(0, transform.childCount).SelectMany(i => transform.GetChild(i).gameObject.Subtree()));

        public static GameObject Find(string name) => PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => PlayerLoop.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);

        /// <summary>Calls the named method, with the value when it takes one, on every script of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A method that no script has is silently skipped here; Unity's SendMessage by default
            // logs an error when nothing receives it.
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList()) PlayerLoop.Call(behaviour, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// In this stub enabled is a plain field, so switching it triggers no OnDisable or
        /// OnEnable, unlike Unity's property.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool _awoken, _started, _destroyed;

        public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, -1f);

        public void InvokeRepeating(string methodName, float time, float repeatRate) =>
            PlayerLoop.invokes.Add(new PlayerLoop.Timer { owner = this, method = methodName, time = time, rate = repeatRate });

        public void CancelInvoke(string methodName) => PlayerLoop.invokes.RemoveAll(t => t.owner == this && t.method == methodName);

        /// <summary>Runs the routine to its first yield now, then one step each frame after Update.</summary>
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Each yield waits exactly one frame whatever it yields, where Unity honours
            // WaitForSeconds and similar. A deactivated object's coroutines keep running here,
            // while Unity stops them.
            if (routine.MoveNext()) PlayerLoop.coroutines.Add((this, routine));
            return new Coroutine();
        }

        public static void print(object message) => Debug.Log(message);
    }

    public class Coroutine { }

    /// <summary>
    /// The stand-in's frame driver. Frame runs one frame: Start where due, FixedUpdate (not while
    /// paused), Update, Invoke timers on scaled time, coroutines, last frame's ad results, then a
    /// pending scene switch.
    /// </summary>
    public static class PlayerLoop
    {
        internal class Timer { public MonoBehaviour owner; public string method; public double time; public float rate; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Timer> invokes = new List<Timer>();
        internal static readonly List<(MonoBehaviour owner, IEnumerator routine)> coroutines = new List<(MonoBehaviour, IEnumerator)>();
        static readonly List<(int frame, Action call)> _later = new List<(int, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo[]> _methods = new Dictionary<(Type, string), MethodInfo[]>();
        static string _pendingScene;
        static AsyncOperation _pendingLoad;
        static bool _loading;

        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = 1f / 60f;
            Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
            var live = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>()
                .Where(b => b.enabled && b._awoken).ToList();
            foreach (var b in live.Where(b => !b._started).ToList())
            {
                b._started = true;
                Call(b, "Start");
            }
            // FixedUpdate runs once per frame here; Unity runs it on its own fixed timestep, which
            // can be zero or several times in a frame.
            if (Time.timeScale > 0) foreach (var b in live) if (Live(b)) Call(b, "FixedUpdate");
            foreach (var b in live) if (Live(b)) Call(b, "Update");
            foreach (var t in invokes.ToList())
            {
                if (!invokes.Contains(t) || (t.time -= Time.deltaTime) > 1e-4) continue;
                if (t.rate < 0) invokes.Remove(t); else t.time += t.rate;
                Call(t.owner, t.method);
            }
            foreach (var c in coroutines.ToList())
            {
                if (coroutines.Contains(c) && !c.routine.MoveNext()) coroutines.Remove(c);
            }
            foreach (var later in _later.Where(l => l.frame < Time.frameCount).ToList())
            {
                _later.Remove(later);
                later.call();
            }
            if (_pendingScene == null) return;
            // An asynchronous load's progress climbs 0.3, 0.6, 0.9 over three frames, and the
            // switch comes on the fourth.
            if (_pendingLoad != null && _pendingLoad.progress < 0.9f) _pendingLoad.progress = Math.Min(0.9f, _pendingLoad.progress + 0.3f);
            else Switch();
        }

        static bool Live(MonoBehaviour b) => b.enabled && !b._destroyed && b.gameObject.activeInHierarchy;

        /// <summary>Runs the call on a later frame, never within the current call.</summary>
        internal static void Later(Action call) => _later.Add((Time.frameCount, call));

        internal static void Load(string scene, AsyncOperation load)
        {
            _pendingScene = scene;
            _pendingLoad = load;
        }

        static void Switch()
        {
            var scene = _pendingScene;
            var load = _pendingLoad;
            _pendingScene = null;
            _pendingLoad = null;
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (var component in o.components.ToList()) Disable(component);
            }
            // Scripts of the old scene get OnDisable but never OnDestroy, which Unity calls when a
            // scene unloads.
            foreach (var b in objects.SelectMany(o => o.components).OfType<MonoBehaviour>()) b._destroyed = true;
            objects.Clear();
            invokes.Clear();
            coroutines.Clear();
            if (load != null)
            {
                load.progress = 1f;
                load.isDone = true;
            }
            _loading = true;
            // sceneLoaded handlers run before any Awake of the new scene, while Unity runs Awake
            // and OnEnable first.
            SceneManager.Opened(scene);
            _loading = false;
            foreach (var o in objects.Where(o => o.activeInHierarchy).ToList())
            {
                foreach (var component in o.components.ToList()) Awake(component);
            }
        }

        /// <summary>
        /// OnEnable is never called in this stub, and reactivating an object calls no hook on
        /// scripts already awoken; Unity calls OnEnable in both cases.
        /// </summary>
        internal static void Awake(Component component)
        {
            if (_loading || !(component is MonoBehaviour b) || b._awoken) return;
            b._awoken = true;
            Call(b, "Awake");
        }

        internal static void Disable(Component component)
        {
            if (component is MonoBehaviour b && b._awoken && b.enabled) Call(b, "OnDisable");
        }

        internal static void Call(MonoBehaviour b, string name, object value = null)
        {
            if (!_methods.TryGetValue((b.GetType(), name), out var methods))
            {
                var found = new List<MethodInfo>();
                for (var t = b.GetType(); t != null; t = t.BaseType)
                {
                    found.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name));
                }
                _methods[(b.GetType(), name)] = methods = found.ToArray();
            }
            var method = methods.FirstOrDefault(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsInstanceOfType(value))
                ?? methods.FirstOrDefault(m => m.GetParameters().Length == 0);
            if (method == null) return;
            try
            {
                method.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }
    }

    static class ProjectSettings
    {
        static readonly string[] _lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "ProjectSettings.txt"));

        internal static string Value(string key) => _lines.First(l => l.StartsWith(key + ":")).Substring(key.Length + 1).Trim();

        internal static readonly List<string> scenes = Value("scenes").Split(',').Select(s => s.Trim()).ToList();
    }

    public class AsyncOperation
    {
        public float progress;
        public bool isDone;
    }

    public static class Time
    {
        public static float timeScale = 1f;
        public static float deltaTime { get; internal set; }
        public static float unscaledDeltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public class Transform : Component
    {
        Transform _parent;
        readonly List<Transform> _children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;
        public Vector3 localScale = Vector3.one;

        public Vector3 position
        {
            // Only parent positions are added; parent rotation and scale, which Unity applies, are
            // ignored.
            get => _parent == null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent == null ? value : value - _parent.position;
        }

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?._children.Remove(this);
                _parent = value;
                _parent?._children.Add(this);
            }
        }

        public int childCount => _children.Count;
        public Transform GetChild(int index) => _children[index];
    }

    public class RectTransform : Transform { }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 one => new Vector3(1f, 1f, 1f);
        public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Mathf
    {
        public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Random
    {
        static readonly System.Random _random = new System.Random();
        public static int Range(int minInclusive, int maxExclusive) => _random.Next(minInclusive, maxExclusive);
    }

    /// <summary>Kept in memory for the run; DeleteAll empties it.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> _values = new Dictionary<string, object>();
        public static int GetInt(string key) => _values.TryGetValue(key, out var v) && v is int i ? i : 0;
        public static void SetInt(string key, int value) => _values[key] = value;
        public static string GetString(string key) => _values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => _values[key] = value;
        public static bool HasKey(string key) => _values.ContainsKey(key);
        public static void DeleteAll() => _values.Clear();
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version => ProjectSettings.Value("bundleVersion");

        /// <summary>The device's network state.</summary>
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        public static event Action quitting;

        public static void Quit() => quitting?.Invoke();

        public static void OpenURL(string url) => Debug.Log("OpenURL " + url);
    }

    public enum KeyCode { Escape }

    /// <summary>No keyboard here: no key is ever held.</summary>
    public static class Input
    {
        public static bool GetKey(KeyCode key) => false;
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }
    public class Texture : Object { }

    public class AudioSource : Behaviour
    {
        bool _playing;
        public AudioClip clip;
        /// <summary>
        /// Nothing ends playback except Pause, since no clip has a length; in Unity a clip that is
        /// not looping stops when it ends.
        /// </summary>
        public bool isPlaying => _playing && enabled;
        public void Play() => _playing = true;
        public void Pause() => _playing = false;
    }

    public static class AudioListener
    {
        public static bool pause;
    }

    public class Animator : Behaviour { }

    public class Camera : Behaviour
    {
        public static Camera main => GameObject.FindWithTag("MainCamera")?.GetComponent<Camera>();
    }

    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
    }

    public class Collision
    {
        public GameObject gameObject { get; }
        public Collision(GameObject other) => gameObject = other;
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
    }

    /// <summary>Nothing is drawn, so only the main colour "_Color" is kept.</summary>
    public class Material : Object
    {
        public Color color;

        public void SetColor(string name, Color value)
        {
            if (name == "_Color") color = value;
        }
    }

    public class MeshRenderer : Component
    {
        Material _material;
        public Material material => _material ??= new Material();
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SpaceAttribute : Attribute { }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public float fillAmount;
    }

    public class Slider : Behaviour
    {
        public float value;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }

        internal Scene(string name)
        {
            this.name = name;
            buildIndex = ProjectSettings.scenes.IndexOf(name);
        }

        public GameObject[] GetRootGameObjects() => PlayerLoop.objects.Where(o => o.transform.parent == null).ToArray();
    }

    /// <summary>A load switches scenes at the end of a frame; an asynchronous one some frames later.</summary>
    public static class SceneManager
    {
        static Scene _active;
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static Scene GetActiveScene() => _active;

        /// <summary>
        /// Any name is accepted, even one missing from the build list, where Unity logs an error
        /// and loads nothing.
        /// </summary>
        public static void LoadScene(string sceneName) => PlayerLoop.Load(sceneName, null);

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var load = new AsyncOperation();
            PlayerLoop.Load(sceneName, load);
            return load;
        }

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) => LoadSceneAsync(ProjectSettings.scenes[sceneBuildIndex]);

        internal static void Opened(string sceneName)
        {
            _active = new Scene(sceneName);
            sceneLoaded?.Invoke(_active, LoadSceneMode.Single);
        }
    }
}
