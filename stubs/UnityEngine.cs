// Stand-in of the Unity engine's API (UnityEngine), so that the scripts in src/ build and run here:
// only what they call, and the little that example/ needs to drive it. No rendering and no physics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        public static T Instantiate<T>(T original) where T : Object
        {
            Transform t = Owner(original).transform;
            return Instantiate(original, t.position, t.rotation);
        }

        /// <summary>Copies the object with its children and components into the scene as "name(Clone)".</summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject copy = Owner(original).Copy(null);
            copy.name += "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return original is GameObject ? (T)(Object)copy : (T)(Object)copy.GetComponent(original.GetType());
        }

        /// <summary>
        /// Only a GameObject is removed, and at once; passing a component does nothing here, while
        /// Unity removes that component and defers every destroy to the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) => (obj as GameObject)?.Remove();

        public static void DestroyImmediate(Object obj) => Destroy(obj);

        static GameObject Owner(Object o) => o as GameObject ?? ((Component)o).gameObject;
    }

    public class GameObject : Object
    {
        /// <summary>The loaded scene: every object in it, children included (stand-in only).</summary>
        public static readonly List<GameObject> scene = new List<GameObject>();
        readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            scene.Add(this);
        }

        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => activeSelf = value;

        public static GameObject Find(string name) => Live().FirstOrDefault(o => o.name == name);

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Live().FirstOrDefault(o => o.tag == tag);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Live().Where(o => o.tag == tag).ToArray();

        static IEnumerable<GameObject> Live() => scene.Where(o => o.activeInHierarchy);

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => type.IsInstanceOfType(transform) ? transform : components.FirstOrDefault(type.IsInstanceOfType);

        /// <summary>
        /// Leaves out the Transform, which Unity includes when the type asked for is Component.
        /// </summary>
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        /// <summary>Calls the method of that name on each script of the object, as Unity's physics calls its contact handlers.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour script in GetComponents<MonoBehaviour>())
                script.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, new[] { value });
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.transform.parent = parent;
            copy.transform.localPosition = transform.localPosition;
            copy.transform.rotation = transform.rotation;
            foreach (Component component in components)
                copy.components.Add(component.CopyFor(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }

        internal void Remove()
        {
            scene.Remove(this);
            foreach (Transform child in transform.children)
                child.gameObject.Remove();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public override string name { get => gameObject.name; set => gameObject.name = value; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// Searches inactive children too, while Unity skips inactive objects unless told to
        /// include them.
        /// </summary>
        public T GetComponentInChildren<T>() where T : Component =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        internal Component CopyFor(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    /// <summary>Position and rotation; a child's position is kept as an offset from its parent's.</summary>
    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        Transform _parent;
        public Vector3 localPosition;
        /// <summary>
        /// Kept apart from the parent: a parent's rotation turns neither the child's rotation nor
        /// its offset, unlike Unity.
        /// </summary>
        public Quaternion rotation = Quaternion.identity;

        public Transform parent
        {
            get => _parent;
            set { _parent?.children.Remove(this); _parent = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // The offset is added as is, with no parent rotation or scale applied, unlike Unity.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles => rotation.eulerAngles;

        public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);

        public Transform GetChild(int index) => children[index];
    }

    public class MonoBehaviour : Component
    {
        public bool enabled = true;
    }

    public class Collider2D : Component { }

    public class ParticleSystem : Component { }

    public class AudioClip : Object { }

    public class ConstantForce2D : Component
    {
        public float torque;
    }

    public class Rigidbody2D : Component
    {
        /// <summary>The force given so far, for the printout (stand-in only: nothing moves the body).</summary>
        public Vector2 force;

        public void AddForce(Vector2 force) => this.force += force;
    }

    public class AudioSource : Component
    {
        public float volume = 1;

        /// <summary>Prints the sound, standing in for the speaker.</summary>
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) => Console.WriteLine("sound " + clip.name);
    }

    public class Collision2D
    {
        public readonly GameObject gameObject;

        public Collision2D(GameObject gameObject) => this.gameObject = gameObject;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 right => new Vector3(1, 0, 0);

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    /// <summary>A rotation, held in double precision so that whole angles come back whole.</summary>
    public struct Quaternion
    {
        readonly double x, y, z, w;

        Quaternion(double x, double y, double z, double w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double half = angle * Math.PI / 360, s = Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
            return new Quaternion(axis.x * s, axis.y * s, axis.z * s, Math.Cos(half));
        }

        /// <summary>Turns about z, then x, then y, as Unity does.</summary>
        public static Quaternion Euler(float x, float y, float z) =>
            AngleAxis(y, new Vector3(0, 1, 0)) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);

        /// <summary>Each angle in [0, 360).</summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(double radians)
        {
            double d = radians * 180 / Math.PI % 360;
            float f = (float)(d < 0 ? d + 360 : d);
            return f < 360 ? f : 0;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            double tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
            return new Vector3((float)(v.x + q.w * tx + q.y * tz - q.z * ty), (float)(v.y + q.w * ty + q.z * tx - q.x * tz),
                (float)(v.z + q.w * tz + q.x * ty - q.y * tx));
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        /// <summary>The upper bound is left out.</summary>
        public static int Range(int min, int max) => random.Next(min, max);

        /// <summary>
        /// The maximum is never reached here, while Unity's float Range can return it.
        /// </summary>
        public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    }

    /// <summary>Kept in playerprefs.txt beside the program, so that the values survive a restart.</summary>
    public static class PlayerPrefs
    {
        static readonly string file = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        static Dictionary<string, int> prefs;

        static Dictionary<string, int> Prefs => prefs ??= File.Exists(file)
            ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key) => Prefs.TryGetValue(key, out int value) ? value : 0;

        public static void SetInt(string key, int value) { Prefs[key] = value; Save(); }

        public static void DeleteAll() { Prefs.Clear(); Save(); }

        static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
    }

    public static class Resources
    {
        /// <summary>The assets that Load finds, by path (stand-in only: example/ fills it).</summary>
        public static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static Object Load(string path) => assets.TryGetValue(path, out Object asset) ? asset : null;
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1080;
        public static int height { get; private set; } = 1920;

        /// <summary>Prints the size, standing in for the display.</summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            Console.WriteLine($"screen {width}x{height}" + (fullscreen ? " full screen" : " windowed"));
        }
    }

    public enum KeyCode { LeftArrow, RightArrow, Escape }

    public struct Touch
    {
        public Vector2 position;
    }

    public static class Input
    {
        /// <summary>What is held or pressed this frame (stand-in only: example/ sets them).</summary>
        public static readonly List<Touch> touches = new List<Touch>();
        public static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();

        public static int touchCount => touches.Count;

        public static Touch GetTouch(int index) => touches[index];

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetKeyDown(KeyCode key) => keysDown.Contains(key);
    }

    public static class Application
    {
        public static event Action quitting;

        /// <summary>
        /// Raises quitting at once and returns, with nothing shut down, unlike Unity's player,
        /// which closes the application.
        /// </summary>
        public static void Quit() => quitting?.Invoke();
    }
}
