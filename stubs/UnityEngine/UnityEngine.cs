// Stand-in for the Unity engine, which these machines lack: only the types and members that src/
// calls, plus what the start needs to build a scene. Scene.cs runs the frames.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name) { tag = original.tag };
            copy.components.Clear();
            foreach (var c in original.components)
            {
                // MemberwiseClone copies fields shallowly, so a copy's Animator shares its
                // parameter dictionary with the original, unlike Unity, where each instance keeps
                // its own.
                var clone = (Component)c.Clone();
                clone.gameObject = copy;
                copy.components.Add(clone);
            }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            Scene.current.joining.Add(copy);
            return copy;
        }

        /// <summary>
        /// The object stays readable after it leaves the scene at the end of the frame, unlike
        /// Unity, where using a destroyed object throws.
        /// </summary>
        public static void Destroy(GameObject obj) => Scene.current.leaving.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public bool activeSelf = true;
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public void SetActive(bool value) => activeSelf = value;

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }

        public static GameObject FindGameObjectWithTag(string tag) =>
            Scene.current.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal object Clone() => MemberwiseClone();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;

        public void Translate(float x, float y, float z) => position = position + new Vector3(x, y, z);
        /// <summary>
        /// Angles are added without wrapping, so they can pass 360, unlike Unity, which keeps
        /// eulerAngles within 0 to 360.
        /// </summary>
        public void Rotate(float x, float y, float z) => rotation.eulerAngles = rotation.eulerAngles + new Vector3(x, y, z);
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 up => new(0, 1);
        public static Vector2 right => new(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new(v.x * f, v.y * f);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    }

    /// <summary>Held as Euler angles: the game only turns things about z.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public static class Random
    {
        static readonly System.Random rng = new();
        /// <summary>max is left out.</summary>
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Time
    {
        /// <summary>
        /// A fixed step, unlike Unity, where deltaTime varies with each frame's real length.
        /// </summary>
        public static float deltaTime = 0.02f;
        public static float time;
    }

    public enum KeyCode { W, A, S, D, Space, P, E }

    public static class Input
    {
        internal static KeyCode[] keys = Array.Empty<KeyCode>();
        public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
    }

    public class Sprite : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool enabled = true;
    }

    public class Animator : Component
    {
        readonly Dictionary<string, int> ints = new();
        public float speed = 1;
        public void SetInteger(string name, int value) => ints[name] = value;
        public int GetInteger(string name) => ints.GetValueOrDefault(name);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        /// <summary>Mass 1: one frame of force.</summary>
        public void AddForce(Vector2 force) => velocity = velocity + force * Time.deltaTime;
    }

    public class Collider2D : Component
    {
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject { get; }
        public Collision2D(GameObject other) => gameObject = other;
    }
}

namespace UnityEngine.UI
{
    public class Image : Component { }
}
