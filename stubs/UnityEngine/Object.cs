// Stand-in for Unity's UnityEngine (scene objects): Object (a destroyed one compares equal to
// null), GameObject (components, activation with Awake, Find, SendMessage) and Transform
// (hierarchy and positions; no rotation or scale).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class Object
    {
        string _name;
        internal bool destroyed;

        /// <summary>Every Object registers itself, so Host.Reset can destroy it.</summary>
        public Object()
        {
            lock (Host.all) Host.all.Add(this);
        }

        public virtual string name { get => _name; set => _name = value; }

        /// <summary>At once: a component leaves its object; a GameObject takes its components and children with it.</summary>
        public static void Destroy(Object obj)
        {
            if (obj != null)
                obj.Kill();
        }

        /// <summary>There is only one scene here: nothing to do.</summary>
        public static void DontDestroyOnLoad(Object target) { }

        internal virtual void Kill()
        {
            destroyed = true;
            lock (Host.all) Host.all.Remove(this);
        }

        public override string ToString() => name ?? "";
        public override bool Equals(object other) => ReferenceEquals(this, other);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        static bool IsNull(Object o) => o is null || o.destroyed;

        /// <summary>A destroyed Object equals null (and any other destroyed one); else the same reference.</summary>
        public static bool operator ==(Object a, Object b) => IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public Transform transform { get; }
        public int layer { get; set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>Becoming active in the hierarchy wakes (Awake) what it and its children hold.</summary>
        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Activate();
        }

        internal void Activate()
        {
            foreach (Component c in components.ToArray())
            {
                if (!activeInHierarchy)
                    return;
                if (c is MonoBehaviour b)
                    Host.Awake(b);
            }
            foreach (Transform child in transform.children.ToArray())
                if (child.gameObject.activeInHierarchy)
                    child.gameObject.Activate();
        }

        /// <summary>Sets the component's gameObject, then Awake if this object is active in the hierarchy.</summary>
        public T AddComponent<T>() where T : Component
        {
            T c = (T)Activator.CreateInstance(typeof(T), true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour b)
            {
                Host.behaviours.Add(b);
                if (activeInHierarchy)
                    Host.Awake(b);
            }
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
                if (c is T found && !c.destroyed)
                    return found;
            return default(T);
        }

        /// <summary>This object first, then its children depth-first; active objects only.</summary>
        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy)
                return;
            foreach (Component c in go.components)
                if (c is T found && !c.destroyed)
                    list.Add(found);
            foreach (Transform child in go.transform.children)
                Collect(child.gameObject, list);
        }

        /// <summary>The first object active in the hierarchy with that name, or null.</summary>
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
                if (go.name == name && go.activeInHierarchy)
                    return go;
            return null;
        }

        public void SendMessage(string methodName) => Send(methodName, false, null);
        public void SendMessage(string methodName, object value) => Send(methodName, true, value);

        /// <summary>Calls the method (public or private) on every component that has it; none is fine.</summary>
        void Send(string methodName, bool hasValue, object value)
        {
            foreach (Component c in components.ToArray())
            {
                var m = c.destroyed ? null : Host.Message(c.GetType(), methodName, hasValue, value);
                if (m != null)
                    Host.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        internal override void Kill()
        {
            if (destroyed)
                return;
            base.Kill();
            Host.objects.Remove(this);
            foreach (Transform child in transform.children.ToArray())
                child.gameObject.Kill();
            foreach (Component c in components.ToArray())
                c.Kill();
            transform.parent?.children.Remove(transform);
        }
    }

    public class Transform : Component
    {
        Transform _parent;
        internal readonly List<Transform> children = new List<Transform>();

        /// <summary>Only a GameObject makes its transform.</summary>
        internal Transform() { }

        /// <summary>Setting it keeps localPosition and moves this into the new parent's children.</summary>
        public Transform parent
        {
            get => _parent;
            set
            {
                if (ReferenceEquals(value, _parent))
                    return;
                bool was = gameObject.activeInHierarchy;
                _parent?.children.Remove(this);
                _parent = value;
                value?.children.Add(this);
                if (!was && gameObject.activeInHierarchy)
                    gameObject.Activate();
            }
        }

        public Transform root => _parent is null ? this : _parent.root;
        public Vector3 localPosition { get; set; }

        /// <summary>The parent's position plus localPosition.</summary>
        public Vector3 position
        {
            get => _parent is null ? localPosition : _parent.position + localPosition;
            set => localPosition = _parent is null ? value : value - _parent.position;
        }

        /// <summary>A transform goes only with its GameObject.</summary>
        internal override void Kill()
        {
            if (gameObject.destroyed)
                base.Kill();
        }
    }
}
