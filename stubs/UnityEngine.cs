// Stand-in for the Unity engine, which no machine here has: not Unity. It holds only what the
// game's scripts call and what the example host needs to run them: objects and components, the
// messages found by name, coroutines, Invoke and the frame loop. Nothing is drawn; what a device
// would show or sound and no object's state shows is written as one Debug.Log line.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 zero => new Vector2(0, 0);
        public override string ToString() => $"({x:0.00}, {y:0.00})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public float sqrMagnitude => x * x + y * y + z * z;
        public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
    }

    public struct Quaternion
    {
        public float x, y, z, w;
        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        /// <summary>Rotation by z, then x, then y degrees.</summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            double h = Math.PI / 360;
            double cx = Math.Cos(x * h), sx = Math.Sin(x * h), cy = Math.Cos(y * h), sy = Math.Sin(y * h);
            double cz = Math.Cos(z * h), sz = Math.Sin(z * h);
            return new Quaternion((float)(cy * sx * cz + sy * cx * sz), (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz), (float)(cy * cx * cz + sy * sx * sz));
        }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Random
    {
        static readonly System.Random rng = new System.Random();
        public static int Range(int min, int max) => max > min ? rng.Next(min, max) : min;
        public static float Range(float min, float max) => min + (max - min) * (float)(rng.Next() / (double)(int.MaxValue - 1));

        public static Vector3 insideUnitSphere
        {
            get
            {
                Vector3 v;
                do { v = new Vector3(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f)); } while (v.sqrMagnitude > 1);
                return v;
            }
        }
    }

    /// <summary>Saved settings, kept in memory for the run.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key) => ints.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => ints[key] = value;
        public static void DeleteAll() => ints.Clear();
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        /// <summary>
        /// Writes to the same standard output as GameScene's status lines, so log lines show up
        /// ahead of the status line of the command that caused them.
        /// </summary>
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        static NetworkReachability? chosen;

        /// <summary>Read from this machine's network interfaces until the host sets it.</summary>
        public static NetworkReachability internetReachability
        {
            // Until the host sets a value, this reflects whether this machine has any network
            // interface up, not whether the internet can actually be reached.
            get => chosen ?? (NetworkInterface.GetIsNetworkAvailable()
                ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable);
            // Settable here so the host can switch the network on and off; in Unity this property
            // is read-only.
            set => chosen = value;
        }

        internal static void Forget() => chosen = null;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class Sprite
    {
        public string name;
        public Sprite(string name) { this.name = name; }
    }

    public class AudioClip
    {
        public string name;
        public AudioClip(string name) { this.name = name; }
    }

    public class GUISkin { }

    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            if (was != activeInHierarchy && Engine.loaded) Engine.Walk(transform, value);
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            // A script added before the engine is loaded is not woken here; Awake and OnEnable
            // wait for the first Engine.Frame, whereas Unity calls Awake inside AddComponent on an
            // active object.
            if (component is MonoBehaviour behaviour && Engine.loaded && activeInHierarchy)
            {
                Engine.Enable(behaviour);
            }
            return component;
        }

        /// <summary>The first active object of that name, or null.</summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A plain field with no link to the parent: moving a parent does not move its children
        /// here, unlike Unity, where a child's world position follows its parent.
        /// </summary>
        public Vector3 position;
        public Quaternion rotation = new Quaternion(0, 0, 0, 1);
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Transform parent { get; internal set; }
        internal readonly List<Transform> children = new List<Transform>();
        public int childCount => children.Count;
        public int GetChildCount() => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component { }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, live, started;

        public void StartCoroutine(IEnumerator routine) => Engine.Start(this, routine, null, false);
        public void StartCoroutine(string methodName) => Engine.Start(this, (IEnumerator)Engine.Call(this, methodName), methodName, false);
        public void StopCoroutine(string methodName) => Engine.Stop(r => r.owner == this && r.name == methodName && !r.invoke);

        /// <summary>Calls the named method after that many seconds of game time.</summary>
        public void Invoke(string methodName, float time) => Engine.Start(this, Delay(methodName, time), methodName, true);
        public void CancelInvoke(string methodName) => Engine.Stop(r => r.owner == this && r.name == methodName && r.invoke);

        IEnumerator Delay(string methodName, float time)
        {
            yield return new WaitForSeconds(time);
            Engine.Call(this, methodName);
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    [Flags]
    public enum RigidbodyConstraints2D
    {
        None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7
    }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
    }

    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size, offset;
    }

    /// <summary>What a collision hands each body: the other one.</summary>
    public class Collision2D
    {
        public readonly GameObject gameObject;
        public Collision2D(GameObject other) { gameObject = other; }
        public Collider2D collider => gameObject.GetComponent<Collider2D>();
    }

    public class AudioSource : Component
    {
        public bool mute;
        public void PlayOneShot(AudioClip clip) => Debug.Log("[sound] " + clip.name + (mute ? " (muted)" : ""));
    }

    public class Animator : Component
    {
        public void SetTrigger(string name) => Debug.Log("[animator] " + gameObject.name + " " + name);
    }

    public class ParticleSystem : Component
    {
        public void Play() => Debug.Log("[particles] " + gameObject.name);
    }

    /// <summary>
    /// The host's side of the engine: the frame loop, the messages Unity sends by name, and the
    /// coroutines and Invokes that wait on frames and game time.
    /// </summary>
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public bool invoke, late;
            public int frame;
            public double due;
        }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        internal static bool loaded;
        static bool inFrame, endPhase;
        static int frame;
        static double now;

        public static IEnumerable<GameObject> Objects => objects;

        /// <summary>Ends the scene (OnDestroy on what woke) and the loop, so a fresh one can be built.</summary>
        public static void Clear()
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.awake).ToList()) Call(b, "OnDestroy");
            objects.Clear();
            routines.Clear();
            loaded = false;
            frame = 0;
            now = 0;
            Time.time = Time.deltaTime = 0;
            Application.Forget();
        }

        /// <summary>
        /// One frame: the first one wakes the scene; then time moves on, Starts run, then Updates,
        /// due Invokes and coroutines, then the coroutines waiting for the end of the frame.
        /// </summary>
        public static void Frame(float deltaTime)
        {
            if (!loaded)
            {
                loaded = true;
                foreach (GameObject root in objects.Where(o => o.transform.parent == null).ToList())
                {
                    if (root.activeSelf) Walk(root.transform, true);
                }
            }
            inFrame = true;
            frame++;
            now += deltaTime;
            Time.time = (float)now;
            Time.deltaTime = deltaTime;
            // Scripts run in the order their objects were created and then in the order components
            // were added, so Start and Update order is fixed here, which Unity does not promise.
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (b.live && !b.started)
                {
                    b.started = true;
                    Call(b, "Start");
                }
            }
            foreach (MonoBehaviour b in Behaviours().ToList())
            {
                if (b.live && b.started) Call(b, "Update");
            }
            foreach (Routine r in routines.Where(r => !r.late && frame >= r.frame && now + 1e-6 >= r.due).ToList())
            {
                if (routines.Contains(r)) Step(r);
            }
            endPhase = true;
            foreach (Routine r in routines.Where(r => r.late && frame >= r.frame).ToList())
            {
                if (routines.Contains(r)) Step(r);
            }
            endPhase = inFrame = false;
        }

        /// <summary>Sends a message to every live behaviour on the object, as collisions and taps do.</summary>
        public static void Send(GameObject target, string message, params object[] args)
        {
            foreach (MonoBehaviour b in target.components.OfType<MonoBehaviour>().Where(b => b.live).ToList())
            {
                Call(b, message, args);
            }
        }

        /// <summary>Runs host code the way the engine runs a script: an exception is logged, not thrown.</summary>
        public static void Run(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
                Debug.Log(e.GetType().Name + ": " + e.Message);
            }
        }

        static IEnumerable<MonoBehaviour> Behaviours() => objects.SelectMany(o => o.components.OfType<MonoBehaviour>());

        internal static object Call(MonoBehaviour b, string name, params object[] args)
        {
            Type type = b.GetType();
            if (!methods.TryGetValue((type, name, args.Length), out MethodInfo method))
            {
                // The method is picked by name and parameter count alone, of any visibility, and
                // the lookup is cached per type; when there is no such method, the message is
                // quietly skipped.
                method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args.Length);
                methods[(type, name, args.Length)] = method;
            }
            object result = null;
            if (method != null) Run(() => result = method.Invoke(b, args));
            return result;
        }

        internal static void Enable(MonoBehaviour b)
        {
            if (b.live) return;
            if (!b.awake)
            {
                b.awake = true;
                Call(b, "Awake");
            }
            b.live = true;
            Call(b, "OnEnable");
        }

        /// <summary>Enables or disables the behaviours of an object and its active children.</summary>
        internal static void Walk(Transform t, bool enable)
        {
            foreach (MonoBehaviour b in t.gameObject.components.OfType<MonoBehaviour>().ToList())
            {
                if (enable)
                {
                    Enable(b);
                }
                else if (b.live)
                {
                    b.live = false;
                    Call(b, "OnDisable");
                    Stop(r => r.owner == b && !r.invoke);
                }
            }
            foreach (Transform child in t.children.ToList())
            {
                if (child.gameObject.activeSelf) Walk(child, enable);
            }
        }

        internal static void Start(MonoBehaviour owner, IEnumerator body, string name, bool invoke)
        {
            if (!invoke && !owner.gameObject.activeInHierarchy)
            {
                Debug.Log("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return;
            }
            Routine r = new Routine { owner = owner, body = body, name = name, invoke = invoke };
            routines.Add(r);
            Step(r);
        }

        internal static void Stop(Predicate<Routine> which) => routines.RemoveAll(which);

        /// <summary>Runs a coroutine to its next yield and notes what it waits for.</summary>
        static void Step(Routine r)
        {
            bool more = false;
            Run(() => more = r.body.MoveNext());
            if (!more)
            {
                routines.Remove(r);
                return;
            }
            r.late = r.body.Current is WaitForEndOfFrame;
            // A WaitForEndOfFrame yielded during a frame's main phase resumes at that frame's end;
            // yielded outside a frame or during the end phase, it waits for the next frame.
            r.frame = r.late && inFrame && !endPhase ? frame : frame + 1;
            r.due = r.body.Current is WaitForSeconds wait ? now + wait.seconds : 0;
        }
    }
}
