// Stand-in for Unity's UnityEngine.Object: the null rule (a destroyed object == null and is false), name, Instantiate, Destroy, DontDestroyOnLoad, FindObjectOfType(s).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        [NonSerialized] internal readonly int id = ++lastId;
        [NonSerialized] internal bool destroyed;
        [NonSerialized] string objectName = "";

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        internal static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.destroyed;
        }

        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn)
                return an && bn;
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        public override bool Equals(object other)
        {
            // Compares references only, so a destroyed object does not Equal null here, unlike
            // Unity, whose Equals follows the same null rule as ==.
            return ReferenceEquals(this, other);
        }

        public override int GetHashCode()
        {
            return id;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        // --- Instantiate: a deep copy of the hierarchy (see Instantiate.cs) ---

        public static T Instantiate<T>(T original) where T : Object
        {
            return Cloner.Clone(original, null, false, default(Vector3), Quaternion.identity, false);
        }

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, false, default(Vector3), Quaternion.identity, false);
        }

        public static T Instantiate<T>(T original, Transform parent, bool instantiateInWorldSpace) where T : Object
        {
            return Cloner.Clone(original, parent, false, default(Vector3), Quaternion.identity, instantiateInWorldSpace);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return Cloner.Clone(original, null, true, position, rotation, true);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object
        {
            return Cloner.Clone(original, parent, true, position, rotation, true);
        }

        /// <summary>At the end of the frame: a GameObject with its children, or one component.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                Engine.pendingDestroy.Add(obj);
        }

        /// <summary>Keeps the object's root (and so its hierarchy) through scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (!IsNull(go))
                go.transform.Root.gameObject.keep = true;
        }

        /// <summary>Active scene objects only (no prefabs); T may be an interface.</summary>
        public static T FindObjectOfType<T>()
        {
            var all = FindObjectsOfType<T>();
            return all.Length > 0 ? all[0] : default(T);
        }

        public static T[] FindObjectsOfType<T>()
        {
            var found = new List<T>();
            foreach (var go in Engine.objects)
            {
                if (go.destroyed || go.IsAsset || !go.activeInHierarchy)
                    continue;
                // Only components are searched, so T = GameObject finds nothing here, unlike
                // Unity, which returns the active GameObjects.
                foreach (var c in go.components)
                    if (c is T t && !c.destroyed)
                        found.Add(t);
            }
            return found.ToArray();
        }
    }
}
