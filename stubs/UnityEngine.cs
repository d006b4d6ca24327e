// Stand-in for the Unity engine (UnityEngine): the objects, components, messages, coroutines,
// scenes, input and time that src/ uses. Nothing is drawn and no sound is played; Engine is the
// player loop that a host drives frame by frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        string objectName;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        public static implicit operator bool(Object o)
        {
            return !ReferenceEquals(o, null) && !o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool x = a, y = b;
            return x || y ? ReferenceEquals(a, b) : true;
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object o)
        {
            return ReferenceEquals(this, o);
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Only GameObjects can be destroyed in this stub; Unity's Destroy also takes components
        /// and assets.
        /// </summary>
        public static void Destroy(GameObject go)
        {
            if (go) Engine.destroyQueue.Add(go);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = Engine.Copy((GameObject)(Object)original, map);
            copy.name += "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Value is Component) Engine.Remap((Component)pair.Value, map);
            }
            // Clones go into the first scene after DontDestroyOnLoad, or into DontDestroyOnLoad
            // when no other scene is loaded. Unity puts them in the active scene.
            Engine.PlaceRoot(copy, Engine.scenes.Count > 1 ? Engine.scenes[1] : Engine.scenes[0]);
            Engine.Refresh(copy);
            return (T)map[original];
        }

        public static void DontDestroyOnLoad(GameObject go)
        {
            Engine.Detach(go);
            Engine.PlaceRoot(go, Engine.scenes[0]);
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Scene scene;
        internal bool live;
        internal bool activeState = true;

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<RectTransform>();
            Engine.PlaceRoot(this, Engine.building);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeState; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeState) return false;
                Transform parent = transform.parent;
                return parent ? parent.gameObject.activeInHierarchy : scene != null && scene.loaded;
            }
        }

        public void SetActive(bool value)
        {
            activeState = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            components.Add(c);
            if (live && c is MonoBehaviour) Engine.Wake((MonoBehaviour)(Component)c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T) return (T)(object)c;
            }
            return default(T);
        }

        public T GetComponentInChildren<T>()
        {
            if (!activeInHierarchy) return default(T);
            T found = GetComponent<T>();
            if (found != null) return found;
            foreach (Transform child in transform.children)
            {
                found = child.gameObject.GetComponentInChildren<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t; t = t.parent)
            {
                T found = t.gameObject.GetComponent<T>();
                if (found != null) return found;
            }
            return default(T);
        }

        /// <summary>
        /// In this stub, a message that no script answers is ignored; Unity's SendMessage logs an
        /// error for it by default.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToList())
            {
                Engine.Send(m, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            return Engine.Objects().FirstOrDefault(go => go.name == name);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }

        internal Component Clone()
        {
            return (Component)MemberwiseClone();
        }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        public T GetComponentInChildren<T>()
        {
            return gameObject.GetComponentInChildren<T>();
        }
    }

    public class Behaviour : Component
    {
        bool on = true;

        public bool enabled
        {
            get { return on; }
            set
            {
                if (on == value) return;
                on = value;
                MonoBehaviour m = this as MonoBehaviour;
                if (m != null && gameObject.live) Engine.Send(m, value ? "OnEnable" : "OnDisable");
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            Engine.Run(this, routine, null);
        }

        public void StartCoroutine(string methodName)
        {
            Engine.Run(this, (IEnumerator)Engine.Call(this, methodName), methodName);
        }

        public void StopCoroutine(string methodName)
        {
            Engine.Stop(r => r.owner == this && r.name == methodName);
        }

        public void StopAllCoroutines()
        {
            Engine.Stop(r => r.owner == this);
        }

        public void Invoke(string methodName, float time)
        {
            // Invoke runs as a coroutine in this stub, so StopAllCoroutines cancels it. Unity's
            // StopAllCoroutines leaves Invoke calls alone.
            Engine.Run(this, Delayed(methodName, time), null);
        }

        IEnumerator Delayed(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Send(this, methodName);
        }
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        internal Transform parentTransform;

        public Vector3 localScale = new Vector3(1, 1, 1);
        public Vector3 position;

        public Transform parent { get { return parentTransform; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index)
        {
            return children[index];
        }

        public void SetParent(Transform p)
        {
            Engine.Detach(gameObject);
            parentTransform = p;
            if (p) p.children.Add(this);
            else Engine.PlaceRoot(gameObject, Engine.scenes[1]);
            Engine.Refresh(gameObject);
        }
    }

    public class RectTransform : Transform
    {
        public Rect rect = new Rect { width = 100 };
        public Vector2 anchoredPosition;
    }

    public struct Rect
    {
        public float width;
    }

    public struct Vector2
    {
        public float x, y;
        public static Vector2 zero { get { return new Vector2(0, 0); } }

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static implicit operator Vector3(Vector2 v)
        {
            return new Vector3(v.x, v.y, 0);
        }

        public static implicit operator Vector2(Vector3 v)
        {
            return new Vector2(v.x, v.y);
        }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public static float Distance(Vector3 a, Vector3 b)
        {
            return (float)Math.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public static Color white { get { return new Color(1, 1, 1, 1); } }
        public static Color clear { get { return new Color(0, 0, 0, 0); } }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public static class Time
    {
        /// <summary>
        /// Each frame counts as exactly 1/60 s, and time is frame / 60. Sixty frames always make
        /// one second here, while Unity measures real time.
        /// </summary>
        public static float deltaTime { get { return 1f / 60; } }
        public static float time { get { return Engine.frame / 60f; } }
    }

    public static class Random
    {
        static int seedValue;
        /// <summary>
        /// Reset reseeds the generator with 0, so every session draws the same numbers; Unity seeds
        /// it differently at each start.
        /// </summary>
        static System.Random generator = new System.Random(0);

        public static int seed
        {
            get { return seedValue; }
            set { seedValue = value; generator = new System.Random(value); }
        }

        public static int Range(int min, int max)
        {
            return min >= max ? min : generator.Next(min, max);
        }
    }

    public static class Debug
    {
        public static bool isDebugBuild = true;

        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// Only these four keys exist in this stub, so the host's key command accepts only these names,
    /// in any case.
    /// </summary>
    public enum KeyCode { Backspace, Escape, Space, A }

    public static class Input
    {
        internal static KeyCode? key;
        internal static GameObject tapped;
        /// <summary>
        /// The pointer is always at the origin, and ScreenToWorldPoint returns its argument
        /// unchanged.
        /// </summary>
        public static Vector3 mousePosition { get { return new Vector3(0, 0, 0); } }

        public static bool GetKeyDown(KeyCode k)
        {
            return key == k;
        }

        public static bool GetMouseButtonUp(int button)
        {
            // This is true for button 0 only in the frame that follows a tap command; Frame clears
            // the tap at its end.
            return button == 0 && !ReferenceEquals(tapped, null);
        }
    }

    public class Camera : Behaviour
    {
        public static Camera main { get; } = new Camera();

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            return position;
        }
    }

    public class Collider2D : Behaviour
    {
    }

    public struct RaycastHit2D
    {
        public Collider2D collider { get; internal set; }
    }

    public static class Physics2D
    {
        public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
        {
            // origin and direction are ignored here. The hit is the tapped object's Collider2D
            // when that object is active and the collider enabled; otherwise nothing is hit. Unity
            // casts a ray through the physics scene.
            Collider2D c = Input.tapped && Input.tapped.activeInHierarchy ? Input.tapped.GetComponent<Collider2D>() : null;
            return new RaycastHit2D { collider = c && c.enabled ? c : null };
        }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
        /// <summary>
        /// Progress is 0 until the queued load runs at the start of the next Engine.Frame, and 1
        /// after. Unity's progress rises in steps.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public static class Application
    {
        public static string persistentDataPath { get; set; }

        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            Console.WriteLine("Quit");
            Engine.quit = true;
        }

        public static void CaptureScreenshot(string filename)
        {
            Console.WriteLine("CaptureScreenshot: " + filename);
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            return Engine.Queue(name, false);
        }

        public static AsyncOperation LoadLevelAdditiveAsync(string name)
        {
            return Engine.Queue(name, true);
        }

        public static bool UnloadLevel(string name)
        {
            Scene s = Engine.scenes.FirstOrDefault(x => x.loaded && string.Equals(x.name, name, StringComparison.OrdinalIgnoreCase));
            if (s == null) return false;
            Engine.Unload(s);
            return true;
        }
    }

    public class Texture2D : Object
    {
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; }

        /// <summary>
        /// Unity has no public Sprite constructor. Here a sprite is only a name, and its texture
        /// has the same name, which WordDatabase parses.
        /// </summary>
        public Sprite(string name)
        {
            this.name = name;
            texture = new Texture2D { name = name };
        }
    }

    public static class Resources
    {
        public static T[] LoadAll<T>(string path) where T : Object
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", path);
            // Files in a Resources folder beside the program become Sprites named by file name
            // without extension, in ordinal order, whatever T is. A missing folder gives an empty
            // array.
            if (!Directory.Exists(dir)) return new T[0];
            return Directory.GetFiles(dir).OrderBy(f => f, StringComparer.Ordinal)
                .Select(f => (T)(Object)new Sprite(Path.GetFileNameWithoutExtension(f))).ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation { isDone = true };
        }
    }

    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static string ToJson(object obj)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), options);
        }

        public static T FromJson<T>(string json)
        {
            try
            {
                return JsonSerializer.Deserialize<T>(json, options);
            }
            catch (JsonException e)
            {
                throw new ArgumentException(e.Message, e);
            }
        }
    }

    public struct AnimatorStateInfo
    {
        public float length { get; internal set; }
    }

    public class Animator : Behaviour
    {
        public readonly List<string> triggers = new List<string>();
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetTrigger(string name)
        {
            // Triggers and bools are only recorded in this stub; nothing is animated.
            triggers.Add(name);
        }

        public void SetBool(string name, bool value)
        {
            bools[name] = value;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            // length is always 0 here, since no animation state exists.
            return new AnimatorStateInfo();
        }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        float level = 1f;
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public float volume { get { return level; } set { level = Math.Clamp(value, 0f, 1f); } }

        public void Play()
        {
            // Play only sets the flag, and only Stop clears it. In Unity, isPlaying turns false
            // when the clip ends.
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }
    }

    public static class AudioListener
    {
        public static float volume = 1f;
    }

    public class Renderer : Component
    {
        public int sortingOrder;
    }

    public class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float size;
            public float remainingLifetime;
        }

        List<Particle> particles = new List<Particle>();
        public bool isPlaying { get; private set; }
        public int particleCount { get { return particles.Count; } }

        public void Play()
        {
            isPlaying = true;
            // Play adds ten particles at the object's position, with size 1 and 5 s of lifetime,
            // and nothing moves or ages them. Unity emits particles over time from the system's
            // settings.
            for (int i = 0; i < 10; i++)
            {
                particles.Add(new Particle { position = transform.position, size = 1, remainingLifetime = 5 });
            }
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public void Clear()
        {
            particles.Clear();
        }

        public int GetParticles(Particle[] array)
        {
            int n = Math.Min(array.Length, particles.Count);
            particles.CopyTo(0, array, 0, n);
            return n;
        }

        public void SetParticles(Particle[] array, int size)
        {
            // Particles whose remainingLifetime is 0 or less are dropped, so they no longer count
            // in particleCount.
            particles = array.Take(size).Where(p => p.remainingLifetime > 0).ToList();
        }
    }

    internal class Scene
    {
        public string name;
        public bool loaded;
        public readonly List<GameObject> roots = new List<GameObject>();
    }

    internal class Routine
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator body;
        public Func<bool> ready;
        public bool done;
    }

    /// <summary>
    /// The engine's player loop: scenes registered by name, a frame of Start, Update, coroutines
    /// and destruction, and the input of one frame.
    /// </summary>
    public static class Engine
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>(StringComparer.OrdinalIgnoreCase);
        static readonly List<(string name, bool additive, AsyncOperation op)> pending = new List<(string, bool, AsyncOperation)>();
        static readonly List<Routine> routines = new List<Routine>();
        internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
        internal static readonly List<Scene> scenes = new List<Scene>();
        internal static Scene building;
        public static int frame { get; private set; }
        public static bool quit;

        public static void Reset()
        {
            builders.Clear();
            pending.Clear();
            routines.Clear();
            destroyQueue.Clear();
            scenes.Clear();
            scenes.Add(new Scene { name = "DontDestroyOnLoad", loaded = true });
            frame = 0;
            quit = false;
            Input.key = null;
            Input.tapped = null;
            Random.seed = 0;
            AudioListener.volume = 1f;
            Social.Active = null;
        }

        public static void Register(string sceneName, Action build)
        {
            builders[sceneName] = build;
        }

        /// <summary>The objects that are active in the loaded scenes, in hierarchy order.</summary>
        public static IEnumerable<GameObject> Objects()
        {
            foreach (Scene s in scenes.ToList())
            {
                foreach (GameObject root in s.roots.ToList())
                {
                    foreach (GameObject go in Tree(root))
                    {
                        if (go.activeInHierarchy) yield return go;
                    }
                }
            }
        }

        public static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (Transform child in root.transform.children.ToList())
            {
                foreach (GameObject go in Tree(child.gameObject)) yield return go;
            }
        }

        /// <summary>Takes an object built for a scene out of it, to serve as a prefab.</summary>
        public static GameObject Prefab(GameObject go)
        {
            Detach(go);
            return go;
        }

        public static void Press(KeyCode k)
        {
            Input.key = k;
        }

        public static void Tap(GameObject go)
        {
            Input.tapped = go;
        }

        public static void Frame()
        {
            var loads = pending.ToList();
            pending.Clear();
            foreach (var load in loads) Load(load.name, load.additive, load.op);
            List<MonoBehaviour> all = Objects().SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
            foreach (MonoBehaviour m in all)
            {
                if (Alive(m) && !m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            }
            foreach (MonoBehaviour m in all)
            {
                if (Alive(m) && m.started) Send(m, "Update");
            }
            foreach (Routine r in routines.ToList())
            {
                if (!r.done && r.ready()) Step(r);
            }
            routines.RemoveAll(r => r.done);
            foreach (GameObject go in destroyQueue.ToList())
            {
                Detach(go);
                Kill(go);
            }
            destroyQueue.Clear();
            Input.key = null;
            Input.tapped = null;
            frame++;
        }

        public static AsyncOperation Load(string sceneName)
        {
            return Queue(sceneName, false);
        }

        internal static AsyncOperation Queue(string sceneName, bool additive)
        {
            AsyncOperation op = new AsyncOperation();
            pending.Add((sceneName, additive, op));
            return op;
        }

        static void Load(string sceneName, bool additive, AsyncOperation op)
        {
            if (!additive)
            {
                foreach (Scene old in scenes.Skip(1).ToList()) Unload(old);
            }
            Scene s = new Scene { name = sceneName };
            building = s;
            builders[sceneName]();
            building = null;
            s.loaded = true;
            scenes.Add(s);
            foreach (GameObject root in s.roots.ToList()) Refresh(root);
            op.isDone = true;
        }

        internal static void Unload(Scene s)
        {
            s.loaded = false;
            scenes.Remove(s);
            foreach (GameObject root in s.roots.ToList()) Kill(root);
            s.roots.Clear();
        }

        internal static void PlaceRoot(GameObject go, Scene s)
        {
            go.scene = s;
            if (s != null) s.roots.Add(go);
        }

        internal static void Detach(GameObject go)
        {
            Transform parent = go.transform.parent;
            if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
            if (go.scene != null) go.scene.roots.Remove(go);
            go.scene = null;
        }

        /// <summary>Calls Awake, OnEnable or OnDisable where an object's activeInHierarchy has changed.</summary>
        internal static void Refresh(GameObject go)
        {
            bool now = go.activeInHierarchy;
            if (now != go.live)
            {
                go.live = now;
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (now) Wake(m);
                    else
                    {
                        Stop(r => r.owner == m);
                        if (m.enabled) Send(m, "OnDisable");
                    }
                }
            }
            foreach (Transform child in go.transform.children.ToList()) Refresh(child.gameObject);
        }

        internal static void Wake(MonoBehaviour m)
        {
            if (!m.awoken)
            {
                m.awoken = true;
                Send(m, "Awake");
            }
            if (m.enabled && m.gameObject.live) Send(m, "OnEnable");
        }

        static void Kill(GameObject go)
        {
            if (go.destroyed) return;
            if (go.live)
            {
                go.live = false;
                foreach (MonoBehaviour m in go.components.OfType<MonoBehaviour>().ToList())
                {
                    if (m.enabled) Send(m, "OnDisable");
                }
            }
            go.destroyed = true;
            foreach (Component c in go.components)
            {
                c.destroyed = true;
            }
            Stop(r => r.owner.gameObject == go);
            foreach (Transform child in go.transform.children.ToList()) Kill(child.gameObject);
        }

        static bool Alive(MonoBehaviour m)
        {
            return !m.destroyed && m.enabled && m.gameObject.live;
        }

        internal static object Call(MonoBehaviour m, string methodName, params object[] args)
        {
            for (Type t = m.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == methodName && x.GetParameters().Length <= args.Length);
                if (method != null) return method.Invoke(m, method.GetParameters().Length == 0 ? null : args);
            }
            return null;
        }

        internal static void Send(MonoBehaviour m, string methodName, params object[] args)
        {
            try
            {
                Call(m, methodName, args);
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("Exception in " + m.GetType().Name + "." + methodName + ": " + e.InnerException);
            }
        }

        internal static void Run(MonoBehaviour owner, IEnumerator body, string name)
        {
            // In this stub, a coroutine on an object that is not active in hierarchy is dropped
            // silently; Unity logs an error.
            if (!owner.gameObject.live) return;
            Routine r = new Routine { owner = owner, name = name, body = body };
            routines.Add(r);
            Step(r);
        }

        internal static void Stop(Predicate<Routine> match)
        {
            foreach (Routine r in routines)
            {
                if (match(r)) r.done = true;
            }
        }

        static void Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    r.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception in coroutine of " + r.owner.GetType().Name + ": " + e);
                r.done = true;
                return;
            }
            object wait = r.body.Current;
            int start = frame;
            if (wait is WaitForSeconds)
            {
                // Waits are counted in frames at 60 a second, so 0.5 s gives at = start + 30. The
                // 0.001 keeps a product that floating point puts a hair above a whole number from
                // adding a frame.
                int at = start + (int)Math.Ceiling(((WaitForSeconds)wait).seconds * 60 - 0.001);
                r.ready = () => frame >= at;
            }
            else if (wait is AsyncOperation)
            {
                AsyncOperation op = (AsyncOperation)wait;
                r.ready = () => op.isDone;
            }
            else r.ready = () => frame > start;
        }

        internal static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
        {
            Scene keep = building;
            building = null;
            GameObject copy = new GameObject(source.name);
            building = keep;
            copy.activeState = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            ((RectTransform)copy.transform).rect = ((RectTransform)source.transform).rect;
            foreach (Component c in source.components.Skip(1))
            {
                Component clone = c.Clone();
                clone.gameObject = copy;
                if (clone is MonoBehaviour) ((MonoBehaviour)clone).awoken = ((MonoBehaviour)clone).started = false;
                copy.components.Add(clone);
                map[c] = clone;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = Copy(child.gameObject, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        /// <summary>Points the references of a copied component that lead into the copied tree at the copies.</summary>
        internal static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object v = f.GetValue(c);
                    Object o = v as Object;
                    if (!ReferenceEquals(o, null) && map.ContainsKey(o)) f.SetValue(c, map[o]);
                    UI.Button.ButtonClickedEvent e = v as UI.Button.ButtonClickedEvent;
                    if (e != null) f.SetValue(c, e.CopyFor(map));
                    else if (v is ICollection && !(v is Array)) f.SetValue(c, Activator.CreateInstance(v.GetType(), v));
                }
            }
        }
    }
}
