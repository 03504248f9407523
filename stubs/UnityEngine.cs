// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): only the
// members that the game calls, run for real on .NET (hierarchy, Awake/Start/Update, frames,
// coroutines); nothing is drawn. A scene is a builder that the host registers by name.
namespace UnityEngine
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Text.Json;

    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => (object)a == b || (a is null ? b.destroyed : b is null && a.destroyed);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => base.GetHashCode();

        public static T FindObjectOfType<T>() where T : Object => GameObject.All.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>().FirstOrDefault();

        // Copies the object with its components and children; references inside the copy point at the copy.
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays = true) where T : Object
        {
            Dictionary<Object, Object> copies = new();
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            GameObject copy = Copy(source, parent, copies);
            foreach (Component component in copies.Values.OfType<Component>())
            {
                foreach (FieldInfo field in component.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    if (field.GetValue(component) is Object value && copies.TryGetValue(value, out Object own))
                        field.SetValue(component, own);
                }
            }
            // worldPositionStays defaults to true here, so Instantiate(original, parent) keeps the
            // original's world position; Unity's two-argument overload keeps its local position
            // under the new parent instead.
            if (worldPositionStays)
                copy.transform.position = source.transform.position;
            copy.Wake();
            return (T)copies[original];
        }

        private static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(source.name) { activeSelf = source.activeSelf };
            copies[source] = copy;
            copies[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            foreach (Component component in source.components.Skip(1))
            {
                Component clone = (Component)component.MemberwiseClone();
                copies[component] = clone;
                copy.Attach(clone);
            }
            foreach (Transform child in source.transform.children)
            {
                Copy(child.gameObject, copy.transform, copies);
            }
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> All = new();
        internal List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            All.Add(this);
            Attach(new RectTransform());
        }

        public Transform transform => (Transform)components[0];
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Only pending Awake calls run here; OnEnable and OnDisable, which Unity calls when
        /// activation changes, are never called.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            Attach(component);
            Wake();
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T[] GetComponentsInChildren<T>(bool includeInactive) => !includeInactive && !activeInHierarchy ? new T[0]
            : components.OfType<T>().Concat(transform.children.SelectMany(c => c.gameObject.GetComponentsInChildren<T>(includeInactive))).ToArray();

        internal void Attach(Component component)
        {
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour)
                behaviour.stage = 0;
        }

        // Awake on every behaviour here and below that is active in the hierarchy and not yet awake.
        internal void Wake()
        {
            if (activeInHierarchy)
            {
                foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().Where(b => b.stage == 0).ToList())
                {
                    behaviour.stage = 1;
                    behaviour.Call("Awake");
                }
                transform.children.ToList().ForEach(c => c.gameObject.Wake());
            }
        }

        internal static void DestroyAll()
        {
            All.ForEach(o => o.components.ForEach(c => o.destroyed = c.destroyed = true));
            All.Clear();
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class MonoBehaviour : Component
    {
        // 0: not awake, 1: awake, 2: started.
        internal int stage;

        public bool isActiveAndEnabled => gameObject.activeInHierarchy;

        public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);

        internal void Call(string method) => GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, null);
    }

    // The host's call: Step runs one frame, as Unity's player loop does.
    public static class Engine
    {
        private static List<(MonoBehaviour owner, IEnumerator routine, float at)> routines = new();

        // Runs a coroutine to its next yield.
        internal static void Resume(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            List<MonoBehaviour> behaviours = GameObject.All.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.destroyed && b.isActiveAndEnabled && b.stage > 0))
            {
                if (behaviour.stage == 1)
                {
                    behaviour.stage = 2;
                    behaviour.Call("Start");
                }
                behaviour.Call("Update");
            }
            DG.Tweening.ShortcutExtensions.Advance(deltaTime);
            foreach (var entry in routines.ToList())
            {
                bool alive = !entry.owner.destroyed && entry.owner.gameObject.activeInHierarchy;
                if (!alive || Time.time >= entry.at)
                {
                    routines.Remove(entry);
                    if (alive)
                        Resume(entry.owner, entry.routine);
                }
            }
        }
    }

    public class Transform : Component
    {
        internal List<Transform> children = new();
        private Transform parentTransform;
        public Vector3 localPosition;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                (parentTransform = value)?.children.Add(this);
            }
        }

        public Vector3 position
        {
            // Adds parent positions only; Unity's world position also applies the parents'
            // rotation and scale.
            get => (parent?.position ?? default) + localPosition;
            set => localPosition = value - (parent?.position ?? default);
        }
    }

    public class RectTransform : Transform { }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject, new() => new T();
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
        public static Color white => new Color(1, 1, 1, 1);
    }

    public static class Time
    {
        public static float deltaTime, time;
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class SerializeField : Attribute { }

    public class Sprite : Object { }

    public class SpriteRenderer : Component { }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;

        /// <summary>
        /// The force is added to velocity at once, with no mass, time step or gravity, unlike
        /// Unity's physics.
        /// </summary>
        public void AddForce(Vector2 force) => velocity += force;
    }

    public class AudioClip : Object { }

    // The audio device's stand-in: a played clip is logged by name.
    public class AudioSource : Component
    {
        /// <summary>
        /// Logs the clip's name instead of playing sound.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("sound: " + clip.name);
    }

    public static class Application
    {
        /// <summary>
        /// A writable field here; in Unity it is a read-only property, so the tests' reassignment
        /// works only in this stub.
        /// </summary>
        public static string persistentDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "EvnoTra");
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Also writes public properties, which Unity's JsonUtility skips.
        /// </summary>
        public static string ToJson(object obj) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true });
    }
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }
}

namespace UnityEngine.SceneManagement
{
    using System;
    using System.Collections.Generic;

    public static class SceneManager
    {
        private static readonly Dictionary<string, Action> scenes = new();

        // The host's call: build makes what the scene's file would hold.
        public static void Register(string sceneName, Action build) => scenes[sceneName] = build;

        public static void LoadScene(string sceneName)
        {
            // The old objects are marked destroyed and the new scene is built within this call,
            // without OnDestroy; Unity finishes a single-mode load in the next frame.
            GameObject.DestroyAll();
            scenes[sceneName]();
        }
    }
}
