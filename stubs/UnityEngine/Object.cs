// A stand-in for the Unity engine: its objects, components and transforms, as the scripts use them.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        private bool destroyed;

        /// <summary>
        /// Removes the object at once; destroying what is already destroyed does nothing.
        /// </summary>
        public static void Destroy(Object obj)
        {
            // Unity delays the removal until after the current frame's updates, while this stub
            // removes the object and its components immediately, calling OnDestroy right away.
            if (obj != null)
            {
                obj.destroyed = true;
                obj.Remove();
            }
        }

        internal virtual void Remove()
        {
        }

        private static bool IsNull(Object obj) => ReferenceEquals(obj, null) || obj.destroyed;

        // As in Unity, a destroyed object compares equal to null.
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);

        public static bool operator !=(Object a, Object b) => !(a == b);

        public override bool Equals(object other) => (other == null || other is Object) && this == other as Object;

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        internal static readonly List<GameObject> scene = new List<GameObject>();

        private readonly List<Component> components = new List<Component>();

        public string tag = "Untagged";

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public Transform transform { get; }

        public bool activeSelf { get; private set; } = true;

        internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            activeSelf = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // Unity calls Awake, and OnEnable on an active object, when a script is added. This
            // stub calls neither, and the engine only calls Start at the next frame.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public static GameObject Find(string name) => scene.Find(o => o.name == name && o.activeInHierarchy);

        internal void RemoveComponent(Component component)
        {
            components.Remove(component);
        }

        // Leaves the scene with its children.
        internal override void Remove()
        {
            scene.Remove(this);
            transform.parent = null;
            foreach (Transform child in transform)
            {
                Destroy(child.gameObject);
            }
            foreach (Component component in components.ToArray())
            {
                Destroy(component);
            }
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform => gameObject.transform;

        public string tag
        {
            get => gameObject.tag;
            // Any string is accepted here. Unity throws for a tag that is not defined in the
            // project.
            set => gameObject.tag = value;
        }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        /// <summary>
        /// The world box of a unit cube at the transform's position, sized by its localScale.
        /// </summary>
        internal Bounds box => new Bounds(transform.position, transform.localScale);

        internal override void Remove()
        {
            gameObject.RemoveComponent(this);
            Engine.Call(this, "OnDestroy");
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public static void print(object message)
        {
            System.Console.WriteLine(message);
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        private readonly List<Transform> children = new List<Transform>();

        private Transform parentTransform;

        // Offset from the parent, so that a child moves with it.
        private Vector3 localPosition;

        public Vector3 localScale = new Vector3(1, 1, 1);

        public Vector3 position
        {
            // Unity also applies the parent's rotation and scale. This stub only adds the parent's
            // position.
            get => ReferenceEquals(parentTransform, null) ? localPosition : parentTransform.position + localPosition;
            set => localPosition = ReferenceEquals(parentTransform, null) ? value : value - parentTransform.position;
        }

        /// <summary>
        /// Keeps the world position; the child becomes the last of its new parent's children.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
            }
        }

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];

        public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    }
}
