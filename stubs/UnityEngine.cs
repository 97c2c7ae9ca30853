// Stand-in for the Unity engine, which is not rebuilt: only the members that the game's scripts call,
// each keeping plain state, and Engine, which plays frames and sends the messages that Unity sends.
// Nothing is drawn, simulated or played.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { Return, Space, W, Q, E, F3, F4, F5, A, D, LeftArrow, RightArrow }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public override string ToString() => $"({x:F2}, {y:F2})";
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 right => new Vector3(1, 0, 0);
        public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    public struct Quaternion { }

    public struct Bounds
    {
        public Vector3 size;
        public Vector3 extents => size * 0.5f;
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color Lerp(Color a, Color b, float t)
        {
            t = Math.Clamp(t, 0, 1);
            return new Color(a.r + (b.r - a.r) * t, a.g + (b.g - a.g) * t, a.b + (b.b - a.b) * t, a.a + (b.a - a.a) * t);
        }
        public override string ToString() => $"RGBA({r:F2}, {g:F2}, {b:F2}, {a:F2})";
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Input
    {
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.before.Contains(key);
        /// <summary>
        /// In this stub any axis other than Horizontal gives 0, and Horizontal is read straight
        /// from A/D and the arrow keys; Unity reads the axes defined in its input settings.
        /// </summary>
        public static float GetAxisRaw(string axisName) => axisName != "Horizontal" ? 0
            : (GetKey(KeyCode.D) || GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.A) || GetKey(KeyCode.LeftArrow) ? 1 : 0);
    }

    public class Object
    {
        public string name;

        public static void Destroy(Object obj, float t = 0) => Engine.dying.Add((obj, Time.time + t));

        /// <summary>A copy of the prefab with copies of its components, in the scene at position.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // Unity also copies the child objects and calls Awake at once. This copy takes only
            // the object's own components, shallow-cloned, and their Awake waits for the next
            // frame.
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Skip(1))
            {
                var clone = (Component)component.MemberwiseClone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            return copy;
        }

        public static T[] FindObjectsOfType<T>() where T : Object =>
            Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().ToArray();
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;

        /// <summary>An asset, such as a prefab, stays out of the scene.</summary>
        public GameObject(string name = "", bool asset = false)
        {
            this.name = name;
            AddComponent<Transform>();
            if (!asset)
                Engine.objects.Add(this);
        }

        public Transform transform => (Transform)components[0];
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            // Unity sends OnDisable when an object is deactivated. This stub sends only OnEnable,
            // plus Awake if it has not run, and only when an object becomes active.
            if (!was && activeInHierarchy)
                Engine.Each(b => b.transform.IsChildOf(transform), Engine.Enable);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake and OnEnable as the component is added to an active object; here
            // they wait for the next Engine.Frame.
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();

        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Send(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();

        public T GetComponentInParent<T>() where T : class
        {
            for (var t = transform; t != null; t = t.parent)
                if (t.GetComponent<T>() is T found)
                    return found;
            return null;
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
        public Transform parent;

        /// <summary>
        /// Unity translates in the object's own space by default; here the translation is added to
        /// the position as it is.
        /// </summary>
        public void Translate(Vector3 translation) => position = position + translation;

        public bool IsChildOf(Transform ancestor)
        {
            for (var t = this; t != null; t = t.parent)
                if (t == ancestor)
                    return true;
            return false;
        }
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// Setting enabled here sends no OnEnable or OnDisable, unlike in Unity.
        /// </summary>
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awake, started;

        public static void print(object message) => Console.WriteLine(message);

        internal void Send(string methodName, object value = null)
        {
            var method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(this, method.GetParameters().Length == 0 ? null : new[] { value });
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Bounds bounds;
    }

    public class SpriteRenderer : Renderer
    {
        public bool flipX;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Bounds bounds;
    }

    public class CapsuleCollider2D : Collider2D { }

    public class PolygonCollider2D : Collider2D { }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// Nothing simulates physics here: velocity only stores a value and never moves the
        /// transform.
        /// </summary>
        public Vector2 velocity;
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> parameters = new Dictionary<string, bool>();
        public void SetBool(string name, bool value) => parameters[name] = value;
        public bool GetBool(string name) => parameters.GetValueOrDefault(name);
        /// <summary>
        /// Unity resets a trigger once a transition uses it; here it stays set, like a bool.
        /// </summary>
        public void SetTrigger(string name) => SetBool(name, true);
    }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, whereas in Unity it turns false when the clip ends.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public class Material : Object
    {
        public Color color;
    }

    public class RenderTexture : Object { }

    public class Camera : Behaviour
    {
        public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
    }

    /// <summary>
    /// The engine's loop: the scene's objects, the keys held, and one frame at a time sends Awake and
    /// OnEnable, then Start, then the contacts, Update, due destroys and a scene load.
    /// </summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(Object obj, float due)> dying = new List<(Object, float)>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = held;
        internal static int? pending;

        /// <summary>Builds scene N into the empty scene, as the editor's saved scene would be loaded.</summary>
        public static Action<int> Build;
        public static int Scene { get; private set; }

        public static void Load(int scene)
        {
            objects.Clear();
            dying.Clear();
            Scene = scene;
            Build(scene);
        }

        /// <summary>Plays one frame of seconds with keys held; contacts sends the physics' messages.</summary>
        public static void Frame(float seconds, IEnumerable<KeyCode> keys, Action contacts)
        {
            before = held;
            held = new HashSet<KeyCode>(keys);
            Time.deltaTime = seconds;
            Time.time += seconds;
            Each(b => !b.awake, Enable);
            Each(b => !b.started, b => { b.started = true; b.Send("Start"); });
            contacts();
            Each(b => b.started, b => b.Send("Update"));
            foreach (var (obj, due) in dying.Where(d => d.due <= Time.time).ToList())
            {
                dying.Remove((obj, due));
                if (obj is GameObject gameObject)
                    objects.RemoveAll(o => o.transform.IsChildOf(gameObject.transform));
                else
                    ((Component)obj).gameObject.components.Remove((Component)obj);
            }
            if (pending is int next)
            {
                pending = null;
                Load(next);
            }
        }

        internal static void Enable(MonoBehaviour behaviour)
        {
            if (!behaviour.awake)
            {
                behaviour.awake = true;
                behaviour.Send("Awake");
            }
            behaviour.Send("OnEnable");
        }

        /// <summary>Runs act on each enabled behaviour of an active object that which picks.</summary>
        internal static void Each(Func<MonoBehaviour, bool> which, Action<MonoBehaviour> act)
        {
            foreach (var behaviour in objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList())
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy && which(behaviour))
                    act(behaviour);
        }
    }
}

namespace UnityEngine.U2D
{
    public class SpriteShapeRenderer : Renderer { }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.pending = sceneBuildIndex;
    }
}
