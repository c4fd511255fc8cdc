// Stand-in for the Unity engine (UnityEngine): the members the game calls, and Engine, which plays the
// player loop: each Step calls Start once and Update on enabled behaviours of active objects, then resumes
// coroutines, and hands a mouse press or release to the next frame. No rendering, no physics simulation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    public class SpaceAttribute : Attribute { public SpaceAttribute(float height) { } }
    public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type) { Type = type; }
        public Type Type { get; }
    }

    public static class Engine
    {
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly List<Coroutine> Coroutines = new List<Coroutine>();
        internal static int Frame;

        /// <summary>A press (or release) at x, y that the next frame sees.</summary>
        public static void Mouse(bool press, float x, float y)
        {
            Input.mousePosition = new Vector3(x, y, 0);
            if (press) Input.nextDown = true; else Input.nextUp = true;
        }

        public static void Step(float seconds)
        {
            Frame++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            Input.down = Input.nextDown;
            Input.up = Input.nextUp;
            Input.nextDown = Input.nextUp = false;
            foreach (var behaviour in Object.FindObjectsOfType<MonoBehaviour>())
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeSelf) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            foreach (var coroutine in Coroutines.ToList())
                if (Frame > coroutine.frame && Time.time >= coroutine.resumeAt) coroutine.Next();
        }

        /// <summary>Empties the scene and brings time and input back to their start.</summary>
        public static void Reset()
        {
            Objects.Clear();
            Coroutines.Clear();
            Time.time = 0;
            Time.timeScale = 1f;
            Input.down = Input.up = Input.nextDown = Input.nextUp = false;
        }
    }

    public class Object
    {
        public virtual string name { get; set; }

        public static T[] FindObjectsOfType<T>()
        {
            return Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
        }

        /// <summary>
        /// Only a null reference gives false in this stub. In Unity a destroyed object also
        /// converts to false.
        /// </summary>
        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null); }
        /// <summary>
        /// Gives the bare name, where Unity's Object.ToString adds the type in parentheses.
        /// </summary>
        public override string ToString() { return name; }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            AddComponent<Transform>();
            Engine.Objects.Add(this);
        }

        public bool activeSelf { get; private set; } = true;
        public string tag { get; set; } = "Untagged";
        public Transform transform { get { return (Transform)components[0]; } }

        public void SetActive(bool value) { activeSelf = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            foreach (var required in type.GetCustomAttributes<RequireComponent>())
                if (GetComponent(required.Type) == null) AddComponent(required.Type);
            var component = (Component)Activator.CreateInstance(type, true);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public static GameObject Find(string name)
        {
            // Matches whole names only. Unity's GameObject.Find also takes a slash-separated path
            // through the hierarchy.
            return Engine.Objects.FirstOrDefault(o => o.activeSelf && o.name == name);
        }

        public void SendMessage(string methodName, object value = null)
        {
            bool received = false;
            foreach (var component in components.ToList())
                received |= component.Call(methodName, value);
            if (!received) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal bool Call(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return false;
            method.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
            return true;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Vector3 localScale = Vector3.one;
        public Vector3 localEulerAngles;

        /// <summary>The rotation of localEulerAngles, turned about z, then x, then y.</summary>
        public Quaternion localRotation
        {
            get
            {
                Vector3 half = localEulerAngles * (Mathf.Deg2Rad / 2f);
                float cx = Mathf.Cos(half.x), sx = Mathf.Sin(half.x), cy = Mathf.Cos(half.y), sy = Mathf.Sin(half.y);
                float cz = Mathf.Cos(half.z), sz = Mathf.Sin(half.z);
                return new Quaternion(sx * cy * cz + cx * sy * sz, cx * sy * cz - sx * cy * sz,
                                      cx * cy * sz - sx * sy * cz, cx * cy * cz + sx * sy * sz);
            }
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var coroutine = new Coroutine(routine);
            Engine.Coroutines.Add(coroutine);
            coroutine.Next();
            return coroutine;
        }
    }

    public sealed class Coroutine
    {
        readonly IEnumerator routine;
        internal int frame;
        internal float resumeAt;

        internal Coroutine(IEnumerator routine) { this.routine = routine; }

        internal void Next()
        {
            if (!routine.MoveNext())
            {
                Engine.Coroutines.Remove(this);
                return;
            }
            // Anything yielded other than WaitForSeconds waits one frame in this stub, even a
            // nested coroutine. Unity waits for a yielded coroutine until it ends.
            var wait = routine.Current as WaitForSeconds;
            frame = Engine.Frame;
            resumeAt = wait == null ? 0 : Time.time + wait.seconds;
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1f;
    }

    public static class Input
    {
        internal static bool down, up, nextDown, nextUp;

        public static Vector3 mousePosition { get; internal set; }
        /// <summary>
        /// The button number is ignored, so every button reports the one press. Unity tracks each
        /// button apart.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return down; }
        public static bool GetMouseButtonUp(int button) { return up; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Kept in memory and for ints only. Unity saves PlayerPrefs to disk and also stores floats
        /// and strings.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0)
        {
            int value;
            return ints.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void SetInt(string key, int value) { ints[key] = value; }
        public static void DeleteAll() { ints.Clear(); }
    }

    public static class Debug
    {
        /// <summary>
        /// Always true in this stub. Unity gives true only in the editor and in development builds.
        /// </summary>
        public static bool isDebugBuild { get { return true; } }
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogError(object message) { Console.WriteLine("error: " + message); }
    }

    public enum RuntimePlatform { LinuxPlayer, IPhonePlayer }

    public static class Application
    {
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// Prints the URL, where Unity opens it.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static int Range(int min, int maxExclusive) { return random.Next(min, maxExclusive); }
        /// <summary>
        /// Never returns max, since NextDouble stays below 1. Unity's float Range can return max.
        /// </summary>
        public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
    }

    public static class Mathf
    {
        public const float Deg2Rad = (float)Math.PI / 180f;

        public static int Abs(int value) { return Math.Abs(value); }
        public static float Abs(float value) { return Math.Abs(value); }
        public static float Max(float a, float b) { return Math.Max(a, b); }
        public static float Sin(float radians) { return (float)Math.Sin(radians); }
        public static float Cos(float radians) { return (float)Math.Cos(radians); }
        public static float Lerp(float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

        /// <summary>Goes from 0 up to length and back as t grows.</summary>
        public static float PingPong(float t, float length)
        {
            // A negative t gives a negative remainder and so a negative result. Unity's PingPong
            // stays within 0 to length.
            float phase = t % (2 * length);
            return phase <= length ? phase : 2 * length - phase;
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 zero { get { return new Vector2(0, 0); } }
        public static Vector2 operator *(Vector2 v, float d) { return new Vector2(v.x * d, v.y * d); }
        public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
        public override string ToString() { return "(" + x + ", " + y + ")"; }
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
        public static Vector3 one { get { return new Vector3(1, 1, 1); } }
        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
        public static Vector3 operator *(Vector3 v, float d) { return new Vector3(v.x * d, v.y * d, v.z * d); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }
        public override string ToString() { return "(" + x + ", " + y + ", " + z + ")"; }
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static Color white { get { return new Color(1, 1, 1); } }
        public static Color Lerp(Color x, Color y, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Color(x.r + (y.r - x.r) * t, x.g + (y.g - x.g) * t, x.b + (y.b - x.b) * t, x.a + (y.a - x.a) * t);
        }
    }

    public struct Color32
    {
        public byte r, g, b, a;

        public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }

        public static implicit operator Color32(Color c)
        {
            // Truncates without clamping, so 0.999 gives 254. Unity clamps to 0..1 and rounds,
            // giving 255.
            return new Color32((byte)(c.r * 255), (byte)(c.g * 255), (byte)(c.b * 255), (byte)(c.a * 255));
        }
        public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
    }

    public class AudioClip : Object { }
    public class Sprite : Object { }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Only prints the clip's name. volumeScale is ignored and nothing is played.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) { Console.WriteLine("sound: " + clip.name); }
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    public class Collider2D : Behaviour { }
    public class Collision2D { }
}
