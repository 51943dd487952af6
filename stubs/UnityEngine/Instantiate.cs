// Stand-in for Unity's Instantiate: a deep copy of a hierarchy, its components and their field values, inner references pointing at the copies.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies every instance field (private and base-class ones too, except [NonSerialized]):
    /// references to objects and components inside the copied hierarchy point at the copies, other
    /// UnityEngine.Object references are shared, [Serializable] plain classes, arrays and List&lt;T&gt;
    /// are copied deeply, delegates become null, and any other class keeps the value the new
    /// instance's constructor gave it (so a UnityEvent comes out new and empty).
    /// </summary>
    static class Cloner
    {
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static T Clone<T>(T original, Transform parent, bool posed, Vector3 position, Quaternion rotation, bool worldSpace) where T : Object
        {
            if (Object.IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var srcRoot = original as GameObject ?? (original as Component)?.gameObject;
            if (srcRoot == null)
            {
                // A plain asset (a Sprite, a Material...): a field copy.
                var copy = (Object)Create(original.GetType());
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return (T)copy;
            }

            var srcGos = new List<GameObject>();
            Collect(srcRoot, srcGos);
            var copies = new List<GameObject>();
            foreach (var src in srcGos)
            {
                var t = (Transform)Create(src.transform.GetType());
                var go = new GameObject(src == srcRoot ? src.name + "(Clone)" : src.name, t);
                go.pending = true;
                go.selfActive = src.selfActive;
                go.tag = src.tag;
                go.layer = src.layer;
                map[src] = go;
                map[src.transform] = t;
                copies.Add(go);
                foreach (var c in src.components)
                {
                    if (c is Transform)
                        continue;
                    var cc = (Component)Create(c.GetType());
                    go.Attach(cc);
                    map[c] = cc;
                }
                if (src != srcRoot)
                    ((Transform)map[src.transform.parentT]).AddChild(t, -1);
            }
            for (int i = 0; i < srcGos.Count; i++)
            {
                var src = srcGos[i].components;
                for (int j = 0; j < src.Count; j++)
                    CopyFields(src[j], (Component)map[src[j]], map);
            }

            // Where the copy goes.
            var root = copies[0].transform;
            var srcT = srcRoot.transform;
            if (!Object.IsNull(parent))
                parent.AddChild(root, -1);
            if (posed)
            {
                root.position = position;
                root.rotation = rotation;
            }
            else if (Object.IsNull(parent) || worldSpace)
            {
                root.position = srcT.position;
                root.rotation = srcT.rotation;
            }

            if (!Engine.building)
            {
                foreach (var go in copies)
                    go.pending = false;
                Engine.RefreshTree(copies[0]);
            }
            return (T)map[original];
        }

        static void Collect(GameObject go, List<GameObject> into)
        {
            into.Add(go);
            foreach (var child in go.transform.children)
                Collect(child.gameObject, into);
        }

        static object Create(Type type)
        {
            if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
                return Activator.CreateInstance(type, true);
            return RuntimeHelpers.GetUninitializedObject(type);
        }

        /// <summary>
        /// Private fields are copied here whether or not they carry SerializeField; Unity's
        /// Instantiate copies only serialized fields and leaves other private fields at their
        /// initializer values.
        /// </summary>
        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (var type = src.GetType(); type != null && type != typeof(object); type = type.BaseType)
            {
                foreach (var f in type.GetFields(Fields))
                {
                    if (f.IsLiteral || f.IsDefined(typeof(NonSerializedAttribute), false))
                        continue;
                    object value;
                    if (TryCopy(f.GetValue(src), map, out value))
                        f.SetValue(dst, value);
                }
            }
        }

        /// <summary>False: keep the constructor's value (a class that is not copied).</summary>
        static bool TryCopy(object v, Dictionary<object, object> map, out object copy)
        {
            copy = v;
            // A null field stays null here; Unity's serializer gives a null field of a
            // Serializable plain class a new empty instance in the copy.
            if (v == null || v is string || v.GetType().IsValueType)
                return true;
            if (v is Object o)
            {
                object mapped;
                if (map.TryGetValue(o, out mapped))
                    copy = mapped;
                return true;
            }
            // Delegate fields are set to null even when the constructor assigned one; Unity leaves
            // unserialized fields at their initializer values.
            if (v is Delegate)
            {
                copy = null;
                return true;
            }
            if (map.TryGetValue(v, out copy))
                return true;
            var type = v.GetType();
            if (v is Array array)
            {
                var a = Array.CreateInstance(type.GetElementType(), array.Length);
                map[v] = a;
                for (int i = 0; i < array.Length; i++)
                    a.SetValue(CopyOrShare(array.GetValue(i), map), i);
                copy = a;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                map[v] = list;
                foreach (var item in (IList)v)
                    list.Add(CopyOrShare(item, map));
                copy = list;
                return true;
            }
            var ns = type.Namespace ?? "";
            if (type.IsDefined(typeof(SerializableAttribute), false) && !ns.StartsWith("System") && !ns.StartsWith("UnityEngine"))
            {
                var obj = Create(type);
                // Registering the copy in the map makes fields that shared one plain object share
                // one copy; Unity serializes such classes inline, so shared references there
                // become separate copies.
                map[v] = obj;
                CopyFields(v, obj, map);
                copy = obj;
                return true;
            }
            copy = null;
            return false;
        }

        static object CopyOrShare(object v, Dictionary<object, object> map)
        {
            object copy;
            return TryCopy(v, map, out copy) ? copy : v;
        }
    }
}
