// Stand-in for the Unity engine (UnityEngine): not the engine, only the members that src/ uses, with
// the behaviour the scripts rely on. Engine is the player loop that the start (examples/Play) drives:
// it loads the scenes the start builds, calls the MonoBehaviour messages and runs the frames.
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

        // A missing object or component tests false, as in `if (Dialog)`.
        public static implicit operator bool(Object o) => o is not null;
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform = new Transform();
        readonly List<Component> components = new List<Component>();
        bool active = true;

        /// <summary>A Transform type among components replaces the plain transform, as a RectTransform does.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            foreach (Type type in components.Prepend(typeof(Transform)))
            {
                if (typeof(Transform).IsAssignableFrom(type)) (transform = (Transform)Activator.CreateInstance(type)).gameObject = this;
                else AddComponent(type);
            }
            Engine.objects.Add(this);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            active = value;
            // Deactivating sends nothing here, where Unity sends OnDisable; only becoming active
            // in the hierarchy outside a scene load sends Awake and OnEnable.
            if (!was && activeInHierarchy && !Engine.loading) Engine.Awaken(this);
        }

        public void SetActiveRecursively(bool state)
        {
            foreach (Transform child in transform.children) child.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public Component GetComponent(Type type) =>
            type.IsInstanceOfType(transform) ? transform : components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        /// <summary>
        /// Unlike Unity, the list leaves out the Transform, so GetComponents&lt;Component&gt;()
        /// never includes it.
        /// </summary>
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();
        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which skips them.
        /// </summary>
        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }
        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        /// <summary>
        /// A name is matched whole; Unity also takes a path with slashes, which never matches here.
        /// </summary>
        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
        /// <summary>
        /// A tag that is not defined gives null here, where Unity throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.tag == tag && o.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;

        /// <summary>
        /// Returns nothing, where Unity returns the Coroutine it started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
        public void StartCoroutine(string methodName) => StartCoroutine((IEnumerator)Engine.Send(this, methodName));
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localEulerAngles;

        public Transform parent
        {
            get => parentTransform;
            // Setting the parent keeps localPosition, so the world position moves, unlike Unity's
            // parent setter, which keeps the world position.
            set { parentTransform?.children.Remove(this); parentTransform = value; value?.children.Add(this); }
        }

        public Vector3 position
        {
            // Only the parent's position is added; the parent's rotation and scale, which Unity
            // applies, are ignored.
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 forward => Rotated(Vector3.forward);
        public Transform GetChild(int index) => children[index];
        public void Translate(Vector3 translation) => position += Rotated(translation);
        public void Rotate(float xAngle, float yAngle, float zAngle) => localEulerAngles += new Vector3(xAngle, yAngle, zAngle);

        // Unity's Euler order: about z, then x, then y.
        Vector3 Rotated(Vector3 v)
        {
            float Rad(float degrees) => degrees * MathF.PI / 180f;
            float x = Rad(localEulerAngles.x), y = Rad(localEulerAngles.y), z = Rad(localEulerAngles.z);
            v = new Vector3(v.x * MathF.Cos(z) - v.y * MathF.Sin(z), v.x * MathF.Sin(z) + v.y * MathF.Cos(z), v.z);
            v = new Vector3(v.x, v.y * MathF.Cos(x) - v.z * MathF.Sin(x), v.y * MathF.Sin(x) + v.z * MathF.Cos(x));
            return new Vector3(v.x * MathF.Cos(y) + v.z * MathF.Sin(y), v.y, -v.x * MathF.Sin(y) + v.z * MathF.Cos(y));
        }
    }

    public class RectTransform : Transform { }
    public class Camera : Behaviour { }
    public class Collider : Component { }
    public class CanvasGroup : Component { public float alpha = 1; }
    public class Light : Behaviour { public Color color = Color.white; }
    public class Material { public Color color = Color.white; }
    public class Renderer : Component { public Material material = new Material(); }
    public class SpriteRenderer : Renderer { }
    public class MeshRenderer : Renderer { }
    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// With no clip length, a source keeps playing until Stop, unlike Unity, where a clip that
        /// doesn't loop ends by itself.
        /// </summary>
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
    }

    public static class AudioListener
    {
        public static float volume = 1;
    }

    public static class Time
    {
        public static float timeScale = 1, deltaTime, time;
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
    }

    public static class PlayerPrefs
    {
        static readonly SortedDictionary<string, int> saved = new SortedDictionary<string, int>();
        public static IReadOnlyDictionary<string, int> All => saved;
        public static int GetInt(string key) => saved.TryGetValue(key, out int value) ? value : 0;
        public static void SetInt(string key, int value) => saved[key] = value;
        public static void DeleteAll() => saved.Clear();
    }

    public enum RuntimePlatform { Android, WindowsPlayer }

    public static class Application
    {
        /// <summary>The game's build target; a test may set another.</summary>
        public static RuntimePlatform platform = RuntimePlatform.Android;
        /// <summary>Set by Quit: the start ends the run.</summary>
        public static bool quitAsked;

        public static void OpenURL(string url) => Console.WriteLine("open " + url);
        public static void Quit() { Console.WriteLine("the game quits"); quitAsked = true; }
        public static void LoadLevel(string name) => SceneManagement.SceneManager.LoadScene(name);
        public static void LoadLevel(int index) => LoadLevel(SceneManagement.SceneManager.scenesInBuild[index].name);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>
    /// The engine's player loop: the loaded scene's objects, the scene load asked for during a frame,
    /// the MonoBehaviour messages by name, the frames and the coroutines.
    /// </summary>
    public static class Engine
    {
        public const float frameLength = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        public static string scene;
        internal static string pending;
        internal static bool loading;
        static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> coroutines = new List<(MonoBehaviour, IEnumerator, float)>();

        /// <summary>Builds the scene, then wakes its active objects, as after reading a scene file.</summary>
        public static void Load(string name)
        {
            pending = null;
            objects.Clear();
            coroutines.Clear();
            scene = name;
            loading = true;
            SceneManagement.SceneManager.scenesInBuild.First(s => s.name == name).build();
            loading = false;
            foreach (GameObject root in objects.Where(o => o.transform.parent == null && o.activeSelf).ToList()) Awaken(root);
        }

        /// <summary>Holds the key down from the next frame on, or lets it go on the next frame.</summary>
        public static void Hold(KeyCode key, bool down)
        {
            if (down) Input.held.Add(key);
            else if (Input.held.Remove(key)) Input.released.Add(key);
        }

        /// <summary>Runs one frame; true when a scene asked for during it was loaded at its end.</summary>
        public static bool Frame()
        {
            Time.deltaTime = frameLength * Time.timeScale;
            Time.time += Time.deltaTime;
            foreach (MonoBehaviour b in Live().Where(b => !b.started)) { b.started = true; Send(b, "Start"); }
            foreach (MonoBehaviour b in Live()) if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
            Input.released.Clear();
            foreach (var c in coroutines.ToList())
            {
                if (Time.time < c.at) continue;
                coroutines.Remove(c);
                Resume(c.owner, c.routine);
            }
            if (pending == null) return false;
            Load(pending);
            return true;
        }

        static List<MonoBehaviour> Live() => objects.Where(o => o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(b => b.enabled).ToList();

        internal static void Awaken(GameObject o)
        {
            foreach (MonoBehaviour b in o.GetComponents<MonoBehaviour>())
            {
                if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
                if (b.enabled) Send(b, "OnEnable");
            }
            foreach (Transform child in o.transform.children.ToList()) if (child.gameObject.activeSelf) Awaken(child.gameObject);
        }

        internal static object Send(MonoBehaviour b, string message) =>
            b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

        /// <summary>Runs the coroutine to its next yield; a WaitForSeconds waits in scaled game time.</summary>
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext()) coroutines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }
    }
}
