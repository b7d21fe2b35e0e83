// Stand-in for the Unity engine: objects, components and transforms, with only the members that the
// game's scripts call and what a host needs to build a scene.
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>An active copy, named "X(Clone)", with copies of the original's components; its Awake runs at once.</summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            // The copy is always active and gets no children, unlike Unity, which keeps the
            // original's active state and copies its whole hierarchy.
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (var component in original.components.Where(c => c is not Transform))
            {
                copy.components.Add(component.CopyTo(copy));
            }
            Engine.Wake(copy);
            return copy;
        }

        /// <summary>The object stops taking part at once and is removed at the end of the frame.</summary>
        public static void Destroy(GameObject obj)
        {
            // Here the object leaves the scene at once, whereas Unity keeps it until after the
            // current Update loop.
            obj.destroyed = true;
        }

        public static T FindObjectOfType<T>() where T : Component => FindObjectsOfType<T>().FirstOrDefault();

        public static T[] FindObjectsOfType<T>() where T : Component =>
            Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new();
        internal bool destroyed;
        public string tag = "Untagged";
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy =>
            activeSelf && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
            Engine.Wake(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            Engine.Wake(this);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public Component GetComponent(System.Type type) => components.FirstOrDefault(type.IsInstanceOfType);

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public bool CompareTag(string tag) => this.tag == tag;

        public static GameObject FindGameObjectWithTag(string tag) =>
            Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);

        /// <summary>Calls the named method, private ones too, on each component that has it.</summary>
        public void SendMessage(string methodName, object value)
        {
            // A message that no component takes is silently dropped, whereas Unity's default logs
            // an error.
            foreach (var component in components.ToList())
            {
                component.Call(methodName, value);
            }
        }
    }

    public class Component : Object
    {
        internal bool awoken;
        internal bool started;
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public string tag => gameObject.tag;

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        internal Component CopyTo(GameObject owner)
        {
            // This is a shallow copy, so list and array fields are shared with the original, while
            // Unity's Instantiate gives the copy its own serialized values.
            var copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            copy.awoken = copy.started = false;
            return copy;
        }

        static readonly Dictionary<(System.Type, string), MethodInfo> methods = new();

        internal void Call(string methodName, params object[] args)
        {
            var key = (GetType(), methodName);
            if (!methods.TryGetValue(key, out var method))
            {
                method = methods[key] = GetType().GetMethod(methodName,
                    BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            if (method != null)
            {
                method.Invoke(this, BindingFlags.DoNotWrapExceptions, null,
                    method.GetParameters().Length == 0 ? null : args, null);
            }
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>Calls the named method after that many seconds of scaled time.</summary>
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add((this, methodName, Engine.now + time));
        }
    }

    /// <summary>A position and a z angle; a child follows its parent's position and turn.</summary>
    public class Transform : Component
    {
        private Transform parentTransform;
        internal readonly List<Transform> children = new();
        private Vector3 localPosition;
        private float localAngle;

        private float angle => localAngle + (parent == null ? 0 : parent.angle);

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var keep = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = keep;
            }
        }

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.angle);
            set => localPosition = parent == null ? value : Turn(value - parent.position, -parent.angle);
        }

        public Quaternion rotation
        {
            get => Quaternion.Euler(0, 0, angle);
            set => localAngle = value.angle - (parent == null ? 0 : parent.angle);
        }

        /// <summary>The x axis; setting it turns the z angle so that x points that way.</summary>
        public Vector3 right
        {
            get => Turn(Vector3.right, angle);
            set => rotation = Quaternion.Euler(0, 0, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            // The x and y angles are ignored, while Unity turns about all three axes.
            localAngle += zAngle;
        }

        /// <summary>
        /// Only a direct child's exact name matches, while Unity also takes a path such as a/b.
        /// </summary>
        public Transform Find(string name) => children.FirstOrDefault(c => c.gameObject.name == name);

        private static Vector3 Turn(Vector3 v, float degrees)
        {
            var r = degrees / Mathf.Rad2Deg;
            return new Vector3(v.x * System.MathF.Cos(r) - v.y * System.MathF.Sin(r),
                v.x * System.MathF.Sin(r) + v.y * System.MathF.Cos(r), v.z);
        }
    }
}
