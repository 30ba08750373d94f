// A stand-in of the Unity engine, not Unity itself: objects, scenes and the frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }

        public static void Destroy(Object obj) => Engine.doomed.Add(obj);
        /// <summary>
        /// This stub marks the root of the object's hierarchy as kept, so a child keeps its whole
        /// hierarchy; Unity keeps only root objects and warns for any other.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) => Engine.Root(target as GameObject ?? ((Component)target).gameObject).kept = true;
        public static T FindAnyObjectByType<T>() where T : Object => Engine.Live().SelectMany(g => g.components).OfType<T>().FirstOrDefault();
        public static T FindObjectOfType<T>() where T : Object => FindAnyObjectByType<T>();

        // As in Unity, a destroyed object equals null.
        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => base.GetHashCode();
    }

    public sealed class GameObject : Object
    {
        /// <summary>
        /// Any tag is accepted here, whereas Unity throws when a tag isn't defined in the project.
        /// </summary>
        public string tag = "Untagged";
        internal bool kept;
        internal readonly List<Component> components = new();

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public Transform transform { get; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public bool CompareTag(string tag) => this.tag == tag;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            // No OnEnable or OnDisable is sent here, unlike Unity, which sends them when the
            // active state changes.
            activeSelf = value;
            Engine.Wake();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake();
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool awoken, started;

        public static void print(object message) => Debug.Log(message);

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            // Whatever a coroutine yields, it resumes on the next frame, so a WaitForSeconds
            // doesn't wait as it does in Unity. On an inactive object the coroutine just doesn't
            // run, where Unity logs an error.
            if (Engine.Next(this, routine)) Engine.coroutines.Add((this, routine));
            return new Coroutine();
        }

        // Calls a message such as Update, private or not; its exceptions are logged.
        internal void Send(string message, params object[] args)
        {
            try { GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
        }
    }

    public sealed class Coroutine { }

    /// The host's side: it registers and loads scenes, runs frames and reports collisions.
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new();
        internal static readonly List<Object> doomed = new();
        internal static readonly List<(MonoBehaviour, IEnumerator)> coroutines = new();
        internal static string scene, nextScene;
        static bool building;

        public static readonly Dictionary<string, Action> Scenes = new();

        public static IReadOnlyList<GameObject> Objects => objects;

        internal static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        static List<MonoBehaviour> Scripts() => Live().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        internal static GameObject Root(GameObject g) => g.transform.parent == null ? g : Root(g.transform.parent.gameObject);
        static bool Gone(GameObject g) => g.destroyed || g.transform.parent != null && Gone(g.transform.parent.gameObject);

        public static void Reset()
        {
            foreach (var g in objects) g.destroyed = true;
            Flush();
            coroutines.Clear();
            nextScene = null;
            Time.timeScale = 1f;
            Input.Reset();
        }

        /// Unloads all but the kept objects, builds the scene, then wakes and starts it, ready for input.
        public static bool Load(string name)
        {
            if (!Scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded: there is no such scene.");
                return false;
            }
            foreach (var g in objects) if (!Root(g).kept) g.destroyed = true;
            Flush();
            scene = name;
            Console.WriteLine("Scene loaded: " + name);
            building = true;
            build();
            building = false;
            Wake();
            StartNew();
            Flush();
            return true;
        }

        // Awake for active scripts that haven't had it, once the scene is built.
        internal static void Wake()
        {
            if (building) return;
            foreach (var s in Scripts().Where(s => !s.awoken))
            {
                s.awoken = true;
                s.Send("Awake");
            }
        }

        /// Start, a fixed step unless time stands still, Update, coroutines, then Destroy and LoadScene take effect.
        public static void Frame(float seconds)
        {
            Time.deltaTime = seconds * Time.timeScale;
            Input.BeginFrame();
            StartNew();
            // At most one FixedUpdate runs per frame, scaled with the frame, where Unity runs it
            // at a fixed step as many times as the frame needs. There is no LateUpdate.
            if (Time.deltaTime > 0)
            {
                Run("FixedUpdate");
                foreach (var body in Live().Select(g => g.GetComponent<Rigidbody>()).Where(b => b != null)) body.Step();
            }
            var running = coroutines.ToList();
            Run("Update");
            foreach (var c in running) if (!Next(c.Item1, c.Item2)) coroutines.Remove(c);
            Flush();
            if (nextScene != null)
            {
                var name = nextScene;
                nextScene = null;
                Load(name);
            }
        }

        // To the next yield; false once ended or its object is gone. Requests are done before they yield.
        internal static bool Next(MonoBehaviour owner, IEnumerator routine)
        {
            try { return owner != null && owner.gameObject.activeInHierarchy && routine.MoveNext(); }
            catch (Exception e) { Debug.LogError(e); return false; }
        }

        static void StartNew()
        {
            foreach (var s in Scripts().Where(s => !s.started))
            {
                s.started = true;
                s.Send("Start");
            }
        }

        static void Run(string message)
        {
            foreach (var s in Scripts()) if (s.started && s.gameObject.activeInHierarchy) s.Send(message);
        }

        /// Two active objects touched.
        public static bool Collide(GameObject a, GameObject b)
        {
            if (!a.activeInHierarchy || !b.activeInHierarchy) return false;
            // The Collision carries only the other object, where Unity's also has contacts,
            // velocity and the collider.
            foreach (var s in a.GetComponents<MonoBehaviour>()) s.Send("OnCollisionEnter", new Collision { gameObject = b });
            foreach (var s in b.GetComponents<MonoBehaviour>()) s.Send("OnCollisionEnter", new Collision { gameObject = a });
            return true;
        }

        static void Flush()
        {
            foreach (var o in doomed)
            {
                o.destroyed = true;
                if (o is Component c) c.gameObject.components.Remove(c);
            }
            doomed.Clear();
            foreach (var g in objects.Where(Gone))
            {
                g.destroyed = true;
                g.components.ForEach(c => c.destroyed = true);
            }
            objects.RemoveAll(g => g.destroyed);
        }
    }

    public sealed class Collision
    {
        public GameObject gameObject { get; internal set; }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        // As in Unity, the scene loads at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.nextScene = sceneName;
        public static Scene GetActiveScene() => new Scene { name = Engine.scene };
    }
}
