// Stand-in for the Unity engine (UnityEngine): a plain, headless replacement with only the members
// that src/ and the other stand-ins call. It runs the scripts' life cycle, coroutines, frames and
// scene loads as Unity does; nothing is drawn, played or simulated. Scenes are built by code that
// the start registers in Engine.Scenes, since no scene files are loaded here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;
        internal virtual bool Dead => destroyed;

        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.Dead, bNull = b is null || b.Dead;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.Dead;
        public override bool Equals(object o) => base.Equals(o);
        public override int GetHashCode() => base.GetHashCode();

        /// <summary>
        /// Only a GameObject is removed, and at once, with no OnDisable or OnDestroy. Unity defers
        /// destruction to the end of the frame and also removes a component passed to it, which
        /// this stub ignores.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj is GameObject go) Engine.Remove(go);
        }

        public static void DontDestroyOnLoad(Object obj) => Engine.Kept.Add((GameObject)obj);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.Objects.Where(o => o.activeSelf).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal bool active = true;
        internal readonly List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            Engine.Objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;

        public void SetActive(bool value)
        {
            // Deactivating calls no OnDisable here, unlike Unity. It only drops the object's
            // coroutines, as Unity stops them.
            if (active == value) return;
            active = value;
            if (value) foreach (var s in components.OfType<MonoBehaviour>().ToArray()) Engine.Enable(s);
            else Engine.Routines.RemoveAll(r => ReferenceEquals(r.Owner.gameObject, this));
        }

        public bool CompareTag(string value) => tag == value;

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            if (c is MonoBehaviour s && active) Engine.Enable(s);
            return c;
        }

        public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.active && o.name == name);

        public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(o => o.active && o.tag == tag);

        /// <summary>Calls that method on every script of this object, with the value when it takes one.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script handles is dropped silently here, while Unity's default
            // logs an error for a missing receiver.
            foreach (var script in components.OfType<MonoBehaviour>().ToArray())
            {
                var method = script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (method != null) Engine.Call(script, method, method.GetParameters().Length == 1 ? new[] { value } : null);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        internal override bool Dead => destroyed || gameObject.destroyed;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool on = true;
        public bool enabled
        {
            get => on;
            set
            {
                // Turning a script off calls no OnDisable in this stub, unlike Unity.
                if (on == value) return;
                on = value;
                if (value && this is MonoBehaviour script && script.awoken) Engine.Enable(script);
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        public void StartCoroutine(IEnumerator routine)
        {
            var r = new Engine.Routine { Owner = this, Steps = routine };
            Engine.Routines.Add(r);
            Engine.Step(r);
        }

        public void StopCoroutine(IEnumerator routine) => Engine.Routines.RemoveAll(r => r.Steps == routine);

        public void StopAllCoroutines() => Engine.Routines.RemoveAll(r => r.Owner == this);
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Vector3 localScale = new Vector3(1, 1, 1);
        /// <summary>
        /// Objects have no parents here, so localPosition is the world position. In Unity it is
        /// relative to the parent.
        /// </summary>
        public Vector3 localPosition { get => position; set => position = value; }

        /// <summary>
        /// Adds to the stored Euler angles instead of composing rotations as Unity does.
        /// </summary>
        public void Rotate(float x, float y, float z) =>
            rotation.eulerAngles = new Vector3(rotation.eulerAngles.x + x, rotation.eulerAngles.y + y, rotation.eulerAngles.z + z);

        public void LookAt(Transform target)
        {
            float dx = target.position.x - position.x, dy = target.position.y - position.y, dz = target.position.z - position.z;
            double toDegrees = 180 / Math.PI;
            rotation.eulerAngles = new Vector3((float)(-Math.Atan2(dy, Math.Sqrt(dx * dx + dz * dz)) * toDegrees), (float)(Math.Atan2(dx, dz) * toDegrees), 0);
        }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
        {
            t = Math.Clamp(t, 0f, 1f);
            return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
        }

        public override string ToString() => $"({x + 0f:0.##}, {y + 0f:0.##}, {z + 0f:0.##})";
    }

    /// <summary>Kept as Euler angles in degrees: enough to copy, turn and aim a rotation.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class AsyncOperation
    {
        internal string scene;
        public bool allowSceneActivation = true;
    }

    public static class Application
    {
        public static void LoadLevel(string name) { Engine.Next_Scene = name; Engine.Async = null; }

        public static AsyncOperation LoadLevelAsync(string name) => Engine.Async = new AsyncOperation { scene = name };

        public static void Quit() => Engine.Quit = true;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime;
    }

    public static class PlayerPrefs
    {
        internal static readonly SortedDictionary<string, int> Values = new SortedDictionary<string, int>(StringComparer.Ordinal);
        public static int GetInt(string key) => Values.TryGetValue(key, out int v) ? v : 0;
        public static void SetInt(string key, int value) => Values[key] = value;
    }

    public static class Random
    {
        static readonly System.Random Source = new System.Random();
        public static int Range(int min, int max) => Source.Next(min, max);
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)Math.Floor(f);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> Down = new HashSet<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => Down.Contains(key);
    }

    public static class Screen
    {
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public class HideInInspector : Attribute { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public float volume = 1;
        public AudioClip clip;
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public class Texture : Object { }

    public class Material : Object { }

    public class Renderer : Component
    {
        Material[] slots = new Material[0];
        public Material[] materials { get => (Material[])slots.Clone(); set => slots = (Material[])value.Clone(); }
    }

    public static class RenderSettings
    {
        public static Material skybox;
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
    }

    public class Collider : Component { }

    public class Collision
    {
        public GameObject gameObject;
    }

    public class Animation : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class Canvas : Behaviour { }

    /// <summary>
    /// What Unity itself does around the scripts: the objects, the frame loop, coroutines and scene
    /// loads. The start fills Scenes and drives the frames.
    /// </summary>
    public static class Engine
    {
        public const float Frame_Time = 1f / 60;
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        public static string Scene_Name;
        public static bool Quit;
        internal static readonly List<GameObject> Objects = new List<GameObject>();
        internal static readonly HashSet<GameObject> Kept = new HashSet<GameObject>();
        internal static readonly List<Routine> Routines = new List<Routine>();
        internal static string Next_Scene;
        internal static AsyncOperation Async;
        static double now;
        static bool building;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal class Routine
        {
            public MonoBehaviour Owner;
            public IEnumerator Steps;
            public double Resume_At;
        }

        /// <summary>Begins afresh: no objects, coroutines, time or PlayerPrefs.</summary>
        public static void Reset()
        {
            foreach (var o in Objects) o.destroyed = true;
            Objects.Clear(); Kept.Clear(); Routines.Clear(); PlayerPrefs.Values.Clear(); Input.Down.Clear();
            now = 0; Time.timeScale = 1; AudioListener.volume = 1; RenderSettings.skybox = null;
            Scene_Name = Next_Scene = null; Async = null; Quit = false;
        }

        /// <summary>Destroys every object not kept by DontDestroyOnLoad and builds the named scene.</summary>
        public static void Load_Scene(string name)
        {
            foreach (var o in Objects.Where(o => !Kept.Contains(o)).ToArray()) Remove(o);
            Scene_Name = name;
            building = true;
            Scenes[name]();
            building = false;
            foreach (var s in Scripts().Where(s => !s.awoken && s.gameObject.active).ToArray()) Enable(s);
        }

        public static void Press(KeyCode key) => Input.Down.Add(key);

        /// <summary>One frame: Start, Update, coroutines, then a scene load that was asked for.</summary>
        public static void Frame()
        {
            Time.deltaTime = Frame_Time * Time.timeScale;
            now += Time.deltaTime;
            for (bool again = true; again;)
            {
                again = false;
                foreach (var s in Scripts().Where(s => !s.started).ToArray())
                {
                    if (s.Dead || !s.gameObject.active || !s.enabled) continue;
                    s.started = again = true;
                    Call(s, "Start");
                }
            }
            foreach (var s in Scripts().ToArray())
                if (s.started && !s.Dead && s.gameObject.active && s.enabled) Call(s, "Update");
            foreach (var r in Routines.ToArray())
                if (Routines.Contains(r) && r.Resume_At <= now + 1e-6) Step(r);
            Input.Down.Clear();
            string scene = Next_Scene ?? (Async != null && Async.allowSceneActivation ? Async.scene : null);
            Next_Scene = null;
            if (scene != null) { Async = null; Load_Scene(scene); }
        }

        static IEnumerable<MonoBehaviour> Scripts() => Objects.SelectMany(o => o.components).OfType<MonoBehaviour>();

        internal static void Remove(GameObject go)
        {
            go.SetActive(false);
            go.destroyed = true;
            Objects.Remove(go); Kept.Remove(go);
        }

        /// <summary>Awake the first time, then OnEnable, as a script's object becomes active.</summary>
        internal static void Enable(MonoBehaviour s)
        {
            if (building) return;
            if (!s.awoken) { s.awoken = true; Call(s, "Awake"); }
            if (!s.Dead && s.gameObject.active && s.enabled) Call(s, "OnEnable");
        }

        internal static void Step(Routine r)
        {
            bool more;
            try { more = r.Steps.MoveNext(); }
            catch (Exception e) { Console.WriteLine(e); more = false; }
            if (!more) { Routines.Remove(r); return; }
            // A null yield waits 1e-5 s of scaled time, so while Time.timeScale is 0 it never
            // resumes here. Unity resumes it on the next frame whatever the time scale.
            r.Resume_At = now + (r.Steps.Current is WaitForSeconds w ? w.seconds : 1e-5);
        }

        internal static void Call(MonoBehaviour s, string name)
        {
            var key = (s.GetType(), name);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = s.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
            if (method != null) Call(s, method, null);
        }

        /// <summary>Runs a script's method; as in Unity, an exception is logged and the frame goes on.</summary>
        internal static void Call(MonoBehaviour s, MethodInfo method, object[] args)
        {
            try { method.Invoke(s, args); }
            catch (TargetInvocationException e) { Console.WriteLine(e.InnerException); }
        }
    }
}
