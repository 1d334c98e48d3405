// Stand-in for the Unity engine, which can't run here: only the members the game's scripts call,
// written from those calls, plus the driving that the example needs (class Engine).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace Unity.Jobs { }
namespace UnityEngine.UI { }

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        /// <summary>Takes effect at the end of the frame.</summary>
        public static void Destroy(Object obj) => Engine.doomed.Add(obj);

        public static T FindObjectOfType<T>() where T : Object => Engine.Components<T>().FirstOrDefault();

        /// <summary>A destroyed object compares equal to null.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool aGone = a is null || a.destroyed, bGone = b is null || b.destroyed;
            return aGone || bGone ? aGone && bGone : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);
        public override bool Equals(object other) => this == other as Object;
        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        /// <summary>
        /// Any string can be set as a tag here; Unity throws for a tag that is not defined in the
        /// project.
        /// </summary>
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name = "GameObject")
        {
            this.name = name;
            Engine.objects.Add(this);
            transform = AddComponent<Transform>();
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => active && !destroyed && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only the flag changes: unlike Unity, no OnEnable or OnDisable is sent.
        /// </summary>
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            // Unlike Unity, adding a component calls no Awake or OnEnable; only Start comes,
            // later, from Engine.
            T component = new T { name = name, gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>Calls the method of that name on each behaviour of an active object.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no behaviour receives is silently dropped here, whereas Unity by
            // default logs an error.
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        Vector3 worldPosition;
        Transform parentTransform;
        readonly List<Transform> children = new List<Transform>();

        /// <summary>Children ride along with their parent.</summary>
        public Vector3 position
        {
            get => worldPosition;
            set
            {
                children.ForEach(child => child.position += value - worldPosition);
                worldPosition = value;
            }
        }

        public Transform parent
        {
            get => parentTransform;
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                parentTransform?.children.Add(this);
            }
        }

        public void SetParent(Transform parent) => this.parent = parent;
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
        readonly List<(IEnumerator routine, int frame)> coroutines = new List<(IEnumerator, int)>();

        /// <summary>Runs the routine to its first yield; a WaitForSeconds resumes it that much later.</summary>
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext())
                coroutines.Add((routine, Engine.frame + Engine.Frames(routine.Current is WaitForSeconds wait ? wait.seconds : 0)));
        }

        internal void ResumeCoroutines()
        {
            foreach (var coroutine in coroutines.Where(c => c.frame <= Engine.frame).ToList())
            {
                coroutines.Remove(coroutine);
                StartCoroutine(coroutine.routine);
            }
        }

        /// <summary>Calls a message such as Start or OnTriggerEnter2D, public or not, on an active object;
        /// as in the engine, an exception is logged and the game goes on.</summary>
        internal void Call(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                if (method != null && gameObject.activeInHierarchy)
                    method.Invoke(this, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class Camera : Component
    {
        /// <summary>
        /// Returns the first active camera whatever its tag; Unity's Camera.main looks for the
        /// camera tagged MainCamera.
        /// </summary>
        public static Camera main => FindObjectOfType<Camera>();
    }

    public class Rigidbody2D : Component
    {
        /// <summary>
        /// No rotation is simulated, so angularDrag is stored but has no effect, unlike in Unity.
        /// </summary>
        public float drag, angularDrag = 0.05f, gravityScale = 1f;
        public Vector2 velocity;
        Vector2 force;

        public void AddForce(Vector2 force) => this.force = new Vector2(this.force.x + force.x, this.force.y + force.y);

        /// <summary>One physics step of a body of mass 1: gravity times gravityScale and the forces,
        /// then drag, then the move.</summary>
        internal void Step(float deltaTime)
        {
            float damping = 1f / (1f + deltaTime * drag);
            velocity = new Vector2((velocity.x + force.x * deltaTime) * damping, (velocity.y + (force.y - 9.81f * gravityScale) * deltaTime) * damping);
            force = new Vector2();
            transform.position += new Vector3(velocity.x, velocity.y, 0) * deltaTime;
        }
    }

    /// <summary>
    /// No contacts are detected: OnTriggerEnter2D arrives only through SendMessage, never from the
    /// physics step as it would in Unity.
    /// </summary>
    public class Collider2D : Component { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) => (this.x, this.y) = (x, y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * t;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    /// <summary>Kept in memory.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static void SetInt(string key, int value) => ints[key] = value;
        public static int GetInt(string key) => ints.GetValueOrDefault(key);
    }

    public static class Application
    {
        /// <summary>
        /// Sets a flag and returns, whereas in a Unity player Quit ends the application.
        /// </summary>
        public static void Quit() => Engine.quit = true;

        /// <summary>Prints the address and opens nothing.</summary>
        public static void OpenURL(string url) => Console.WriteLine("OpenURL " + url);
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key);
    }

    public class WWW
    {
        public static string EscapeURL(string s) => Uri.EscapeDataString(s);
    }

    public class AnimationClip : Object { }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header) { }
    }

    /// <summary>Wraps the object that stands for the Java one; Call calls its method of that name.</summary>
    public class AndroidJavaObject
    {
        readonly object javaObject;
        /// <summary>
        /// Takes a .NET object and calls its methods by reflection; Unity's constructor instead
        /// creates a Java object from a class name and calls it through JNI.
        /// </summary>
        public AndroidJavaObject(object javaObject) => this.javaObject = javaObject;
        public T Call<T>(string methodName, params object[] args) => (T)javaObject.GetType().GetMethod(methodName).Invoke(javaObject, args);
    }

    /// <summary>
    /// The player loop and the build settings: the scenes in build order, each with the code that
    /// fills it. A frame, and a physics step, is 0.02 s: Start once before a behaviour's first
    /// update, FixedUpdate, physics, Update, coroutines, then destroys and a scene load. A loaded
    /// scene's behaviours start at once, so nothing reaches them before their Start.
    /// </summary>
    public static class Engine
    {
        public const float deltaTime = 0.02f;
        public static int frame;
        public static bool quit;
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> doomed = new List<Object>();
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static (string name, Action fill)[] build = { };
        internal static Scene activeScene;
        static int? sceneToLoad;

        /// <summary>The components of the active objects.</summary>
        public static IEnumerable<T> Components<T>() => objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<T>();

        /// <summary>Loads scene 0 at once.</summary>
        public static void Start(params (string name, Action fill)[] scenes)
        {
            build = scenes;
            quit = false;
            frame = 0;
            sceneToLoad = null;
            Load(0);
        }

        internal static int Frames(float seconds) => Math.Max(1, (int)Math.Round(seconds / deltaTime));
        internal static int SceneIndex(string name) => Array.FindIndex(build, scene => scene.name == name);

        internal static void LoadAtFrameEnd(int buildIndex)
        {
            if (buildIndex < 0 || buildIndex >= build.Length)
                Debug.Log("Scene " + buildIndex + " is not in the build");
            else
                sceneToLoad = buildIndex;
        }

        static void Load(int buildIndex)
        {
            doomed.AddRange(objects);
            Destroy();
            activeScene = new Scene(build[buildIndex].name, buildIndex);
            build[buildIndex].fill();
            StartBehaviours();
        }

        static void StartBehaviours()
        {
            foreach (MonoBehaviour behaviour in Components<MonoBehaviour>().Where(b => !b.started).ToList())
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
        }

        static void Destroy()
        {
            foreach (Object obj in doomed)
            {
                obj.destroyed = true;
                if (obj is GameObject gameObject && objects.Remove(gameObject))
                    gameObject.components.ForEach(component => component.destroyed = true);
            }
            doomed.Clear();
        }

        /// <summary>Holds the key down for the next frame.</summary>
        public static void PressKey(KeyCode key) => keys.Add(key);

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / deltaTime); i > 0; i--)
                Frame();
        }

        public static void Frame()
        {
            StartBehaviours();
            List<MonoBehaviour> running = Components<MonoBehaviour>().ToList();
            running.ForEach(behaviour => behaviour.Call("FixedUpdate"));
            Components<Rigidbody2D>().ToList().ForEach(body => body.Step(deltaTime));
            running.ForEach(behaviour => behaviour.Call("Update"));
            keys.Clear();
            frame++;
            running.ForEach(behaviour => behaviour.ResumeCoroutines());
            Destroy();
            if (sceneToLoad is int next)
            {
                sceneToLoad = null;
                Load(next);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; }
        public int buildIndex { get; }
        internal Scene(string name, int buildIndex) => (this.name, this.buildIndex) = (name, buildIndex);
        public static bool operator ==(Scene a, Scene b) => a.buildIndex == b.buildIndex;
        public static bool operator !=(Scene a, Scene b) => !(a == b);
        public override bool Equals(object other) => other is Scene scene && this == scene;
        public override int GetHashCode() => buildIndex;
    }

    /// <summary>Loads are done at the end of the frame.</summary>
    public static class SceneManager
    {
        public static Scene GetActiveScene() => Engine.activeScene;
        /// <summary>
        /// Finds the scene in the build list whether or not it is loaded; Unity searches only the
        /// loaded scenes.
        /// </summary>
        public static Scene GetSceneByName(string name) => new Scene(name, Engine.SceneIndex(name));
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadAtFrameEnd(sceneBuildIndex);
        public static void LoadScene(string sceneName) => LoadScene(Engine.SceneIndex(sceneName));
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.Advertisements
{
    /// <summary>Stands in for the ad service: prints what it would show.</summary>
    public static class Advertisement
    {
        public static void Show(string placementId) => Debug.Log("Advertisement.Show " + placementId);
    }
}
