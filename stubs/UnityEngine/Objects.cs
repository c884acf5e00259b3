// Stand-in for UnityEngine's object model: Object, GameObject, components and transforms
// (Unity is not available here).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }
        public override string ToString() => name;
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        bool active = true;

        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            Host.objects.Add(this);
            transform = (Transform)Attach(Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform());
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        /// <summary>
        /// Only sets the flag; Unity also sends OnEnable or OnDisable to the object's scripts.
        /// </summary>
        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());
        public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));

        Component Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            // Awake waits for Host's next frame here; Unity calls it within AddComponent when the
            // object is active.
            if (c is MonoBehaviour m) Host.behaviours.Add(m);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public override string name { get => gameObject.name; set => gameObject.name = value; }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            Host.Start(routine);
            return new Coroutine();
        }
    }

    /// <summary>World-space only: children do not follow their parents.</summary>
    public class Transform : Component, IEnumerable
    {
        readonly List<Transform> children = new List<Transform>();
        Transform _parent;

        public Vector3 position { get; set; }
        public Quaternion rotation { get; set; } = Quaternion.identity;
        public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
        public Vector3 localScale { get; set; } = Vector3.one;
        public Vector3 right => rotation * Vector3.right;

        public Transform parent
        {
            get => _parent;
            set
            {
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
            }
        }

        public IEnumerator GetEnumerator() => children.GetEnumerator();
    }

    public class RectTransform : Transform { }
}
