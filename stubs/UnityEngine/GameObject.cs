// Stand-in for Unity's GameObject: name, Transform, active state, components, tag, layer, SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool selfActive = true;
        internal bool pending;   // made during a scene build (or a copy in progress): not woken yet
        internal bool asset;     // Engine.MakePrefab
        internal bool keep;      // DontDestroyOnLoad (on the root)
        Transform tr;

        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, new Transform()) { }

        /// <summary>typeof(RectTransform) among the types makes its Transform a RectTransform.</summary>
        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (var type in components)
                AddComponent(type);
        }

        internal GameObject(string name, Transform transform)
        {
            this.name = name;
            tr = transform;
            Attach(transform);
            Engine.Register(this);
        }

        public Transform transform { get { return tr; } }

        public bool activeSelf { get { return selfActive; } }

        public bool activeInHierarchy
        {
            get { return !destroyed && selfActive && (tr.parentT == null || tr.parentT.gameObject.activeInHierarchy); }
        }

        internal bool IsAsset
        {
            get { return asset || (tr.parentT != null && tr.parentT.gameObject.IsAsset); }
        }

        /// <summary>Activation sends Awake (first time) and OnEnable to the now-active hierarchy;
        /// deactivation sends OnDisable and stops its coroutines.</summary>
        public void SetActive(bool value)
        {
            if (selfActive == value || destroyed)
                return;
            selfActive = value;
            Engine.RefreshTree(this);
        }

        internal void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>Wakes the component at once on an active object, unless a scene is being built.</summary>
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (type == typeof(RectTransform) && !(tr is RectTransform))
                {
                    // The plain Transform is replaced, keeping its values and place in the hierarchy.
                    var rect = new RectTransform();
                    rect.TakeOver(tr);
                    components[0] = rect;
                    rect.gameObject = this;
                    tr.destroyed = true;
                    tr = rect;
                }
                return tr;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour mb)
                Engine.RefreshBehaviour(mb);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (var c in components)
                if (c is T t)
                    return t;
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (type.IsInstanceOfType(c))
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in components)
                if (c is T t)
                    found.Add(t);
            return found.ToArray();
        }

        /// <summary>Self first, then children depth first; only active objects.</summary>
        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        /// <summary>Self included; inactive objects (and what is under them) are skipped, as in Unity.</summary>
        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            var found = new List<T>();
            Collect(this, found, includeInactive);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found, bool includeInactive)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (var c in go.components)
                if (c is T t)
                    found.Add(t);
            foreach (var child in go.tr.children)
                Collect(child.gameObject, found, includeInactive);
        }

        /// <summary>Self, then the parents upward; only active objects.</summary>
        public T GetComponentInParent<T>()
        {
            for (var t = tr; t != null; t = t.parentT)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                var found = t.gameObject.GetComponent<T>();
                if (found != null)
                    return found;
            }
            return default(T);
        }

        public bool CompareTag(string tag)
        {
            return this.tag == tag;
        }

        /// <summary>Calls the method (found by name, private too) on every MonoBehaviour of this object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb && !mb.destroyed)
                    Engine.Send(mb, methodName, value);
        }
    }
}
