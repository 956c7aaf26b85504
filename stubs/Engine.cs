// A plain stand-in of the Unity engine's core: objects, components, transforms, the player loop that
// a host drives one frame at a time, time, input, screen, application and scenes. It holds only what
// the game's scripts use and does the plain work each name implies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

#pragma warning disable 660, 661
namespace UnityEngine
{
    public class Object
    {
        private string m_name;
        internal bool destroyed;

        public virtual string name { get { return m_name; } set { m_name = value; } }

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) { return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b); }
        public static bool operator !=(Object a, Object b) { return !(a == b); }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        /// <summary>
        /// Clones the GameObject with its children and components into the scene as "NAME(Clone)".
        /// Fields that pointed into the original's hierarchy point into the copy's.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            // Unity runs field initializers in a clone and copies only serialized fields. Here
            // MemberwiseClone copies every field, private runtime state included, and Awake is not
            // called.
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            GameObject copy = ((GameObject)original).CloneTree(null, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (f.GetValue(c) is Object o && map.TryGetValue(o, out object mapped))
                            f.SetValue(c, mapped);
            copy.name = original.name + "(Clone)";
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(Object obj)
        {
            // Destruction happens at once and only for a whole GameObject: destroying a component
            // throws InvalidCastException. Unity removes just that component and defers
            // destruction to the end of the frame.
            var go = (GameObject)obj;
            go.transform.m_parent?.children.Remove(go.transform);
            go.DestroyTree();
        }

        public static void DontDestroyOnLoad(Object target)
        {
            (target as GameObject ?? ((Component)target).gameObject).kept = true;
        }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool kept;
        private bool m_active = true;
        public string tag = "Untagged";

        /// <summary>Every object carries a RectTransform, the Transform that UI objects have.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            AddComponent(typeof(RectTransform));
            foreach (Type t in components)
                AddComponent(t);
            PlayerLoop.objects.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_active; } }
        public bool activeInHierarchy { get { return m_active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
        public bool active { get { return activeInHierarchy; } }
        /// <summary>
        /// No OnEnable or OnDisable is called, though Unity calls them when activity changes.
        /// </summary>
        public void SetActive(bool value) { m_active = value; }

        public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }
        public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

        /// <summary>
        /// Inactive children are searched too, unlike Unity's default, which returns a component
        /// only from an active GameObject.
        /// </summary>
        public T GetComponentInChildren<T>()
        {
            T found = GetComponent<T>();
            foreach (Transform t in transform)
                if (found == null)
                    found = t.gameObject.GetComponentInChildren<T>();
            return found;
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        /// <summary>
        /// No Awake or OnEnable runs here, though Unity calls them during AddComponent on an active
        /// object.
        /// </summary>
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.m_gameObject = this;
            components.Add(c);
            return c;
        }

        public static GameObject Find(string name) { return PlayerLoop.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy); }
        public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
        public static GameObject[] FindGameObjectsWithTag(string tag) { return PlayerLoop.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray(); }

        internal GameObject CloneTree(Transform parent, Dictionary<object, object> map)
        {
            var copy = (GameObject)Copy();
            map[this] = copy;
            copy.kept = false;
            copy.components = components.Select(c => (Component)c.Copy()).ToList();
            for (int i = 0; i < components.Count; i++)
            {
                map[components[i]] = copy.components[i];
                copy.components[i].m_gameObject = copy;
                (copy.components[i] as MonoBehaviour)?.ClearRunState();
            }
            copy.transform.children = new List<Transform>();
            copy.transform.m_parent = parent;
            parent?.children.Add(copy.transform);
            PlayerLoop.objects.Add(copy);
            foreach (Transform child in transform)
                child.gameObject.CloneTree(copy.transform, map);
            return copy;
        }

        internal void DestroyTree()
        {
            destroyed = true;
            PlayerLoop.objects.Remove(this);
            foreach (Component c in components)
                c.destroyed = true;
            foreach (Transform child in transform)
                child.gameObject.DestroyTree();
        }
    }

    public class Component : Object
    {
        internal GameObject m_gameObject;
        public GameObject gameObject { get { return m_gameObject; } }
        public Transform transform { get { return m_gameObject.transform; } }
        public override string name { get { return m_gameObject.name; } set { m_gameObject.name = value; } }
        public T GetComponent<T>() { return m_gameObject.GetComponent<T>(); }
        public T GetComponentInChildren<T>() { return m_gameObject.GetComponentInChildren<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        internal virtual void ClearRunState() { started = false; }
        public void StartCoroutine(IEnumerator routine) { PlayerLoop.Step(this, routine); }
    }

    /// <summary>Positions and rotations are kept local to the parent; the world ones follow from them.</summary>
    public class Transform : Component, IEnumerable
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        internal Transform m_parent;
        internal List<Transform> children = new List<Transform>();

        /// <summary>Setting the parent keeps the world position and rotation, as in Unity.</summary>
        public Transform parent
        {
            get { return m_parent; }
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                m_parent?.children.Remove(this);
                m_parent = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
            }
        }

        public Vector3 position
        {
            get { return m_parent == null ? localPosition : m_parent.position + m_parent.rotation * localPosition; }
            set { localPosition = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * (value - m_parent.position); }
        }

        public Quaternion rotation
        {
            get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
            set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
        }

        public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }

        public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z); }
        public void Translate(Vector3 translation) { position += TransformDirection(translation); }
        public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }
        public void LookAt(Transform target) { rotation = Quaternion.LookRotation(target.position - position); }
        /// <summary>
        /// Only direct children matched by exact name are found; Unity's Find also takes
        /// slash-separated paths to deeper children.
        /// </summary>
        public Transform Find(string name) { return children.Find(t => t.name == name); }
        public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }

    /// <summary>
    /// The engine's player loop, which the host drives one frame at a time. Only objects in the scene
    /// run; a prefab is kept out of it until it is instantiated.
    /// </summary>
    public static class PlayerLoop
    {
        public static readonly List<GameObject> objects = new List<GameObject>();
        /// <summary>The keys held, each with the frame on which it went down.</summary>
        internal static readonly Dictionary<KeyCode, int> keys = new Dictionary<KeyCode, int>();
        internal static int frame;
        /// <summary>Builds the named scene's objects when SceneManager loads it.</summary>
        public static Action<string> sceneBuilder;
        /// <summary>Set by Application.Quit; the host stops running frames.</summary>
        public static bool quit;
        private static readonly List<(MonoBehaviour owner, IEnumerator routine, float at)> s_routines = new List<(MonoBehaviour, IEnumerator, float)>();

        public static GameObject Prefab(GameObject go)
        {
            objects.Remove(go);
            foreach (Transform t in go.transform)
                Prefab(t.gameObject);
            return go;
        }

        public static void Hold(KeyCode key) { keys[key] = frame + 1; }
        public static void Release(KeyCode key) { keys.Remove(key); }

        public static void Frame(float deltaTime)
        {
            frame++;
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            foreach (MonoBehaviour b in Running().Where(b => !b.started).ToArray())
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in Running())
                Call(b, "Update");
            foreach (var r in s_routines.ToArray())
                if (r.owner == null || !r.owner.gameObject.activeInHierarchy)
                    s_routines.Remove(r);
                else if (r.at <= Time.time)
                {
                    s_routines.Remove(r);
                    Step(r.owner, r.routine);
                }
            foreach (MonoBehaviour b in Running())
                Call(b, "LateUpdate");
            Networking.NetworkBehaviour.SendSyncVars();
        }

        public static void Run(float seconds)
        {
            for (float t = 0; t < seconds - 0.001f && !quit; t += 1 / 60f)
                Frame(1 / 60f);
        }

        /// <summary>Destroys every object, kept ones too, and sets time, input and settings back.</summary>
        public static void Reset()
        {
            foreach (GameObject o in objects.ToArray())
                Object.Destroy(o);
            s_routines.Clear();
            keys.Clear();
            Time.time = 0;
            quit = false;
            SceneManagement.SceneManager.s_active = "";
            Screen.width = 1100;
            Screen.height = 600;
            Application.platform = Application.player;
            Networking.NetworkServer.active = false;
        }

        /// <summary>
        /// Any yield other than WaitForSeconds counts as zero wait. So a routine started in Start
        /// or Update resumes later in that same frame, where Unity waits until the next frame.
        /// </summary>
        internal static void Step(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                s_routines.Add((owner, routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
        }

        private static IEnumerable<MonoBehaviour> Running()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray())
                .Where(b => b.enabled && !b.destroyed && b.gameObject.activeInHierarchy);
        }

        /// <summary>
        /// Unlike Unity, this stub never sends Awake, OnEnable or other messages; it sends only
        /// Start, Update and LateUpdate, each found as a parameterless method on the script's own
        /// type.
        /// </summary>
        private static void Call(MonoBehaviour b, string method)
        {
            if (!b.destroyed) // it may have been destroyed earlier in this frame
                b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                    ?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public enum KeyCode { UpArrow, DownArrow, Escape }

    public static class Input
    {
        public static bool GetKey(KeyCode key) { return PlayerLoop.keys.ContainsKey(key); }
        public static bool GetKeyDown(KeyCode key) { return PlayerLoop.keys.TryGetValue(key, out int down) && down == PlayerLoop.frame; }
    }

    public static class Screen
    {
        public static int width = 1100;
        public static int height = 600;
    }

    public enum RuntimePlatform { OSXPlayer, WindowsPlayer, WindowsEditor, LinuxPlayer }

    public static class Application
    {
        internal static readonly RuntimePlatform player = OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
            : OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
        public static RuntimePlatform platform = player;
        public static void Quit() { PlayerLoop.quit = true; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine(message); }
    }

    public class SerializeField : Attribute { }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class Camera : Behaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static string s_active = "";

        public static Scene GetActiveScene() { return new Scene { name = s_active }; }

        /// <summary>Objects not kept by DontDestroyOnLoad go, then the host builds the named scene.</summary>
        public static void LoadScene(string sceneName)
        {
            // The scene changes within this call, whereas Unity's LoadScene finishes loading on
            // the next frame.
            foreach (GameObject o in PlayerLoop.objects.ToArray())
                if (o.transform.parent == null && !o.kept)
                    Object.Destroy(o);
            s_active = sceneName;
            PlayerLoop.sceneBuilder?.Invoke(sceneName);
        }
    }
}
