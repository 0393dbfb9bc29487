// Stand-in for the Unity engine, which is not rebuilt here: the members that the game's scripts
// call, with scene loading and the frame loop in Engine. Rotations use System.Numerics in Unity's
// axes (y up, z forward) and degrees. There are no collisions; triggers are entered by the start.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using N = System.Numerics;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        static GameObject Owner(Object o) => (o as Component)?.gameObject ?? o as GameObject;

        public static void DontDestroyOnLoad(Object target) => Owner(target).kept = true;

        // An object dropped by a level load is false, as a destroyed one is in Unity.
        public static implicit operator bool(Object o) => o != null && Owner(o)?.dropped != true;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal bool kept, dropped;
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public Transform transform { get; }

        public static GameObject Find(string name) => Engine.Objects.Find(g => g.activeSelf && g.name == name);

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            // Awake runs here even when the object is inactive, unlike Unity, which calls it only
            // once the object is active.
            var component = new T { gameObject = this, name = name };
            components.Add(component);
            Engine.Send(component, "Awake");
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.identity;

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 eulerAngles => rotation.eulerAngles;

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            var turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }

        public void LookAt(Transform target)
        {
            var d = target.position - position;
            rotation = Quaternion.Euler(-Mathf.Deg(Math.Atan2(d.y, Math.Sqrt(d.x * d.x + d.z * d.z))), Mathf.Deg(Math.Atan2(d.x, d.z)), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 up = new Vector3(0, 1, 0), forward = new Vector3(0, 0, 1);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public float magnitude => (float)Math.Sqrt(Dot(this, this));

        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public override string ToString() => FormattableString.Invariant($"({x:0.0}, {y:0.0}, {z:0.0})");
    }

    public struct Quaternion
    {
        N.Quaternion q;

        Quaternion(N.Quaternion q) => this.q = q;

        public static Quaternion identity => new Quaternion(N.Quaternion.Identity);

        // Unity's order: z first, then x, then y; the same as yaw, pitch and roll here.
        public static Quaternion Euler(float x, float y, float z) =>
            new Quaternion(N.Quaternion.CreateFromYawPitchRoll(Mathf.Rad(y), Mathf.Rad(x), Mathf.Rad(z)));

        public static Quaternion AngleAxis(float angle, Vector3 axis) =>
            new Quaternion(N.Quaternion.CreateFromAxisAngle(N.Vector3.Normalize(new N.Vector3(axis.x, axis.y, axis.z)), Mathf.Rad(angle)));

        public Vector3 eulerAngles
        {
            get
            {
                Vector3 f = this * Vector3.forward, u = this * Vector3.up, r = this * new Vector3(1, 0, 0);
                return new Vector3(Mathf.Deg(Math.Asin(Math.Clamp(-f.y, -1, 1))), Mathf.Deg(Math.Atan2(f.x, f.z)), Mathf.Deg(Math.Atan2(r.y, u.y)));
            }
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(a.q * b.q);

        public static Vector3 operator *(Quaternion a, Vector3 v)
        {
            var t = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), a.q);
            return new Vector3(t.X, t.Y, t.Z);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp(t, 0, 1);

        public static float LerpAngle(float a, float b, float t)
        {
            var delta = ((b - a) % 360 + 360) % 360;
            return Lerp(a, a + (delta > 180 ? delta - 360 : delta), t);
        }

        internal static float Rad(float degrees) => degrees * MathF.PI / 180;
        internal static float Deg(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
    }

    public static class Time
    {
        public static float deltaTime, timeScale = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; }

        public static void LoadLevel(string name) => LoadLevel(Array.IndexOf(Engine.Scenes, name));
        /// <summary>
        /// The new scene is built at once, inside this call, whereas Unity completes a level load
        /// later in the frame loop.
        /// </summary>
        public static void LoadLevel(int index) => Engine.Load(index);
        /// <summary>
        /// The URL is only printed; nothing is opened, unlike Unity.
        /// </summary>
        public static void OpenURL(string url) => Debug.Log("Open URL " + url);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
    }

    public class Collider : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public bool loop;
        public float pitch = 1, volume = 1;

        /// <summary>
        /// Only the clip name is printed, and no sound plays.
        /// </summary>
        public void Play() => Debug.Log("Play " + clip?.name);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class PropertyAttribute : Attribute { }
    public class HideInInspector : Attribute { }
    public class SerializeField : Attribute { }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { }
    }

    /// <summary>
    /// The host's part: the scene list, the objects of the loaded scene, and the frame loop.
    /// </summary>
    public static class Engine
    {
        public const float Step = 0.02f;
        public static string[] Scenes = { };
        public static Action<string> Build = name => { };
        public static readonly List<GameObject> Objects = new List<GameObject>();
        static readonly List<Routine> routines = new List<Routine>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public float wait;
        }

        public static void Reset()
        {
            Objects.Clear();
            routines.Clear();
            Time.timeScale = 1;
        }

        internal static void Load(int index)
        {
            foreach (var g in Objects)
                g.dropped = !g.kept;
            Objects.RemoveAll(g => g.dropped);
            Application.loadedLevel = index;
            Build(Scenes[index]);
        }

        public static object Send(object target, string method, params object[] args) =>
            target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(target, args);

        internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            if (Advance(routine))
                routines.Add(routine);
        }

        static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
                return false;
            routine.wait = (routine.body.Current as WaitForSeconds)?.seconds ?? 0;
            return true;
        }

        static bool Alive(Component c) => !c.gameObject.dropped && c.gameObject.activeSelf;

        static List<T> Live<T>() where T : Component => Objects.SelectMany(g => g.GetComponents<T>()).Where(Alive).ToList();

        static void Each(string method)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (b.started && Alive(b))
                    Send(b, method);
        }

        /// <summary>Runs the loop for the given game seconds, in frames of Step.</summary>
        public static void Run(float seconds)
        {
            // Each frame calls FixedUpdate once, with the same deltaTime as Update, whereas Unity
            // calls FixedUpdate on its own fixed-step clock, which can give zero or several calls
            // per frame.
            for (var frames = Math.Round(seconds / Step); frames > 0; frames--)
            {
                Time.deltaTime = Step * Time.timeScale;
                foreach (var b in Live<MonoBehaviour>())
                    if (!b.started && Alive(b))
                    {
                        b.started = true;
                        Send(b, "Start");
                    }
                if (Time.timeScale > 0)
                {
                    Each("FixedUpdate");
                    // Bodies move by their velocity alone, with no gravity, drag or collisions,
                    // unlike Unity's physics.
                    foreach (var body in Live<Rigidbody>())
                        body.transform.position += body.velocity * Time.deltaTime;
                }
                Each("Update");
                foreach (var routine in routines.ToList())
                    if (!Alive(routine.owner) || (routine.wait -= Time.deltaTime) <= 0 && !Advance(routine))
                        routines.Remove(routine);
                Each("LateUpdate");
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stand-in for Unity Ads (an ad service): no ads are served; calls are printed.</summary>
    public static class Advertisement
    {
        static bool ready;

        public static void Initialize(string gameId)
        {
            ready = true;
            Debug.Log("Unity Ads initialised " + gameId);
        }

        /// <summary>
        /// IsReady is true as soon as Initialize has run, with no ad loaded.
        /// </summary>
        public static bool IsReady() => ready;
        public static void Show() => Debug.Log("Unity ad shown");
    }
}
