// Stand-in for the Unity engine: the members that the scripts call, one scene of objects, and the
// engine's own frame loop (Engine.Run).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public static void Destroy(Object obj, float t = 0f)
        {
            // Only whole objects are destroyed here; passing a component does nothing, while Unity
            // removes that component.
            if (obj is not GameObject gameObject) return;
            // With no delay the object leaves the scene at once, whereas Unity finishes
            // destruction after the current Update loop.
            if (t <= 0) Engine.scene.Remove(gameObject);
            else Engine.Later(Engine.destroys, gameObject, t, () => Engine.scene.Remove(gameObject));
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            var source = original as GameObject;
            // The copy starts active whatever the source's state, unlike Unity, where a clone of
            // an inactive object is inactive too.
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in source.components) copy.components.Add(component.CopyTo(copy));
            return copy as T;
        }
    }

    public class GameObject : Object
    {
        public string name;
        public string tag = "Untagged";
        public Transform transform = new Transform();
        public bool activeSelf { get; private set; } = true;
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            Engine.scene.Add(this);
        }

        /// <summary>
        /// No OnEnable or OnDisable is sent here, which Unity does when the state changes.
        /// </summary>
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.scene.FirstOrDefault(o => o.activeSelf && o.tag == tag);

        public void SendMessage(string methodName, object value)
        {
            foreach (var component in components.ToList()) Engine.Call(component, methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public void StartCoroutine(IEnumerator routine) => Engine.Step(gameObject, routine);

        public void Invoke(string methodName, float time) =>
            Engine.Later(Engine.invokes, gameObject, time, () => Engine.Call(this, methodName));
    }

    public class Transform
    {
        public Vector3 position;
        public Quaternion rotation = Quaternion.AngleAxis(0, Vector3.up);
    }

    public record struct Vector3(float x, float y, float z)
    {
        public static Vector3 up => new Vector3(0, 1, 0);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
        public override string ToString() => $"({x}, {y}, {z})";
    }

    public record struct Quaternion(float x, float y, float z, float w)
    {
        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            float half = angle * MathF.PI / 360;
            var v = axis * (MathF.Sin(half) / axis.magnitude);
            return new Quaternion(v.x, v.y, v.z, MathF.Cos(half));
        }
    }

    public class Collider : Component
    {
    }

    public class Collision
    {
        // The object that hit.
        public GameObject gameObject;
    }

    public enum ForceMode
    {
        Impulse
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;

        // A unit mass: the impulse changes the velocity, away from the position, in full at the
        // centre and falling to none at the radius.
        public void AddExplosionForce(float power, Vector3 position, float radius, float upwardsModifier, ForceMode mode)
        {
            var away = transform.position - position;
            float distance = away.magnitude;
            // upwardsModifier and mode are ignored here, while Unity uses upwardsModifier to shift
            // the explosion point so that bodies are lifted.
            if (distance > 0 && distance < radius) velocity += away * (power * (1 - distance / radius) / distance);
        }
    }

    public static class Physics
    {
        /// <summary>
        /// Objects are measured from their centre, not by their collider's shape as in Unity.
        /// </summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius) => Engine.scene
            .Where(o => o.activeSelf && Vector3.Distance(o.transform.position, position) <= radius)
            .Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToArray();
    }

    public class AudioSource : Behaviour
    {
    }

    public static class Time
    {
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>
    /// The engine's own part: the scene, and the frames that call the scripts.
    /// </summary>
    public static class Engine
    {
        public static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<(GameObject owner, float due, Action act)> invokes = new(), routines = new(), destroys = new();
        static int frame;

        /// <summary>Runs frames of Time.deltaTime until that much game time has passed.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)MathF.Round(seconds / Time.deltaTime); n > 0; n--)
            {
                Time.time = ++frame * Time.deltaTime;
                Each("Start", b => !b.started && (b.started = true));
                Each("FixedUpdate");
                foreach (var body in scene.Where(o => o.activeSelf).Select(o => o.GetComponent<Rigidbody>()).Where(b => b != null))
                    body.transform.position += body.velocity * Time.deltaTime;
                Each("Update");
                RunDue(invokes);
                RunDue(routines);
                RunDue(destroys);
            }
        }

        static void Each(string method, Func<MonoBehaviour, bool> when = null)
        {
            foreach (var b in scene.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
                if (scene.Contains(b.gameObject) && b.gameObject.activeSelf && b.enabled && (when == null || when(b)))
                    Call(b, method);
        }

        static void RunDue(List<(GameObject owner, float due, Action act)> list)
        {
            foreach (var item in list.Where(i => i.due <= Time.time + 0.001f).ToList())
            {
                list.Remove(item);
                if (scene.Contains(item.owner)) item.act();
            }
        }

        internal static void Later(List<(GameObject, float, Action)> list, GameObject owner, float delay, Action act) =>
            list.Add((owner, Time.time + delay, act));

        // Runs the routine up to its next yield, then again when its wait is over (the next frame after null).
        internal static void Step(GameObject owner, IEnumerator routine)
        {
            if (routine.MoveNext())
                Later(routines, owner, routine.Current is WaitForSeconds wait ? wait.seconds : Time.deltaTime / 2, () => Step(owner, routine));
        }

        internal static void Call(object target, string method, params object[] args) => target.GetType()
            .GetMethod(method, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(target, args);
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }

    public class Image : Behaviour
    {
        public float fillAmount;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        static int active;

        /// <summary>Every object leaves the scene, and that index becomes the active scene.</summary>
        public static void LoadScene(int sceneBuildIndex)
        {
            // The objects go at once, whereas Unity completes LoadScene in the next frame.
            Engine.scene.Clear();
            active = sceneBuildIndex;
        }

        public static Scene GetActiveScene() => new Scene { buildIndex = active };
    }
}
