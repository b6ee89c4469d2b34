// Stand-in of the Unity engine, its physics and renderer: only the members that the game's
// scripts call, plus what the host (example/Host) needs to set input, frame time and screen size
// and to run frames. There is no rendering; a collider is a sphere of radius 1 round its object.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float k) => new Vector3(a.x * k, a.y * k, a.z * k);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);

        /// <summary>
        /// One frame of a critically damped spring, w = 2 / smoothTime, solved exactly:
        /// offset(t) = (offset + (velocity + w offset) t) e^(-w t).
        /// </summary>
        public static Vector3 SmoothDamp(Vector3 current, Vector3 target, ref Vector3 velocity, float smoothTime)
        {
            float w = 2f / smoothTime, t = Time.deltaTime, decay = (float)Math.Exp(-w * t);
            Vector3 offset = current - target, b = velocity + offset * w;
            velocity = (velocity - b * (w * t)) * decay;
            return target + (offset + b * t) * decay;
        }
    }

    /// <summary>A turn, kept as the Euler angles in degrees that it was made from.</summary>
    public struct Quaternion
    {
        public Vector3 eulerAngles;
    }

    public class Object
    {
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }
    }

    public class GameObject : Object
    {
        /// <summary>Every object made, in the order made: the scene that a frame reaches.</summary>
        public static readonly List<GameObject> all = new List<GameObject>();
        public string name;
        public string tag = "Untagged";
        readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            AddComponent<Transform>();
            all.Add(this);
        }

        public Transform transform => (Transform)components[0];

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Calls the method of that name, private ones too, on every component that has it.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var component in components.ToArray())
            {
                var method = component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                method?.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public string tag => gameObject.tag;
    }

    public class MonoBehaviour : Component
    {
    }

    public class Collider : Component
    {
    }

    /// <summary>Position is the parent's plus the local one; the parent's turn is left out.</summary>
    public class Transform : Component
    {
        public Transform parent;
        public Vector3 localPosition;
        Vector3 angles;

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + localPosition;
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 eulerAngles
        {
            get => angles;
            set => angles = new Vector3(Wrap(value.x), Wrap(value.y), Wrap(value.z));
        }

        public Quaternion rotation
        {
            get => new Quaternion { eulerAngles = angles };
            set => eulerAngles = value.eulerAngles;
        }

        static float Wrap(float degrees) => (degrees % 360 + 360) % 360;

        static float Degrees(double radians) => (float)(radians * 180 / Math.PI);

        public void LookAt(Transform target)
        {
            var to = target.position - position;
            eulerAngles = new Vector3(-Degrees(Math.Atan2(to.y, Math.Sqrt(to.x * to.x + to.z * to.z))), Degrees(Math.Atan2(to.x, to.z)), 0);
        }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Camera : Component
    {
        public static Camera main => GameObject.all.FirstOrDefault(o => o.tag == "MainCamera")?.GetComponent<Camera>();

        /// <summary>The screen is a window one screen height ahead along +z, its centre straight ahead.</summary>
        public Ray ScreenPointToRay(Vector3 position) => new Ray(transform.position,
            new Vector3((position.x - Screen.width / 2f) / Screen.height, (position.y - Screen.height / 2f) / Screen.height, 1));
    }

    public static class Physics
    {
        /// <summary>The nearest collider ahead whose sphere the ray passes through.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = default;
            float nearest = float.MaxValue;
            foreach (var collider in GameObject.all.Select(o => o.GetComponent<Collider>()).Where(c => c != null))
            {
                var to = collider.transform.position - ray.origin;
                float along = Vector3.Dot(to, ray.direction) / Vector3.Dot(ray.direction, ray.direction);
                var miss = to - ray.direction * along;
                if (along >= 0 && along < nearest && Vector3.Dot(miss, miss) <= 1)
                {
                    nearest = along;
                    hit.transform = collider.transform;
                }
            }
            return hit.transform != null;
        }
    }

    public enum KeyCode { LeftArrow, RightArrow, R }

    public enum TouchPhase { Began, Stationary }

    public struct Touch
    {
        public Vector3 position;
        public TouchPhase phase;
    }

    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), heldBefore = held;
        static Touch[] touches = new Touch[0];

        /// <summary>What the next frame holds; a key is down when the frame before did not hold it.</summary>
        public static void Set(KeyCode[] keys, Touch[] frameTouches)
        {
            heldBefore = held;
            held = new HashSet<KeyCode>(keys);
            touches = frameTouches;
        }

        public static int touchCount => touches.Length;
        public static Touch GetTouch(int index) => touches[index];
        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !heldBefore.Contains(key);
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Screen
    {
        public static int width, height;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int minInclusive, int maxExclusive) => source.Next(minInclusive, maxExclusive);
    }
}

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>There are no scenes here: the build index asked for is recorded and printed.</summary>
        public static int lastLoaded = -1;

        public static void LoadScene(int sceneBuildIndex)
        {
            lastLoaded = sceneBuildIndex;
            Console.WriteLine("load scene " + sceneBuildIndex);
        }
    }
}
