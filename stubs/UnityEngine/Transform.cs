// Stand-in for Unity's Transform and RectTransform: the hierarchy and local/world position, rotation and scale.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keeps each transform's local position, rotation and scale with its parent and child list,
    /// and derives every world value by walking up the parent chain. TransformPoint applies scale,
    /// then rotation, then offset at each level, and the world setters invert this through the
    /// parent. SetParent reads the world values before relinking, restores them afterwards, then
    /// calls Engine.RefreshTree.
    /// </summary>
    public class Transform : Component, IEnumerable
    {
        [NonSerialized] internal Transform parentT;
        [NonSerialized] internal List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }

        public Vector3 position
        {
            get { return parentT != null ? parentT.TransformPoint(lp) : lp; }
            set { lp = parentT != null ? parentT.InverseTransformPoint(value) : value; }
        }

        public Quaternion rotation
        {
            get { return parentT != null ? parentT.rotation * lr : lr; }
            set { lr = parentT != null ? Quaternion.Inverse(parentT.rotation) * value : value; }
        }

        public Vector3 lossyScale
        {
            get { return parentT != null ? Vector3.Scale(parentT.lossyScale, ls) : ls; }
        }

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value); }
        }

        public Vector3 localEulerAngles
        {
            get { return lr.eulerAngles; }
            set { lr = Quaternion.Euler(value); }
        }

        public Vector3 forward { get { return rotation * Vector3.forward; } }
        public Vector3 up { get { return rotation * Vector3.up; } }
        public Vector3 right { get { return rotation * Vector3.right; } }

        public Vector3 TransformPoint(Vector3 point)
        {
            var p = lp + lr * Vector3.Scale(ls, point);
            return parentT != null ? parentT.TransformPoint(p) : p;
        }

        public Vector3 InverseTransformPoint(Vector3 point)
        {
            var p = parentT != null ? parentT.InverseTransformPoint(point) : point;
            var d = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(d.x, ls.x), Div(d.y, ls.y), Div(d.z, ls.z));
        }

        static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

        public void LookAt(Transform target) { LookAt(target.position, Vector3.up); }

        public void LookAt(Vector3 worldPosition) { LookAt(worldPosition, Vector3.up); }

        public void LookAt(Vector3 worldPosition, Vector3 worldUp)
        {
            var d = worldPosition - position;
            if (d.sqrMagnitude > 1e-12f)
                rotation = Quaternion.LookRotation(d, worldUp);
        }

        // --- hierarchy ---

        public Transform parent
        {
            get { return parentT; }
            set { SetParent(value, true); }
        }

        internal Transform Root
        {
            get { var t = this; while (t.parentT != null) t = t.parentT; return t; }
        }

        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        /// <summary>
        /// A transform with no parent is left where it is in this stub, whereas Unity also orders
        /// root objects in the scene with this call.
        /// </summary>
        public void SetSiblingIndex(int index)
        {
            if (parentT == null)
                return;
            var list = parentT.children;
            list.Remove(this);
            list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
        }

        /// <summary>Keeps the world position, rotation and scale unless worldPositionStays is false.</summary>
        public void SetParent(Transform parent, bool worldPositionStays = true)
        {
            if (parent == (object)parentT)
                return;
            var p = position;
            var r = rotation;
            var s = lossyScale;
            if (parent != null)
                parent.AddChild(this, -1);
            else
                Detach();
            if (worldPositionStays)
            {
                position = p;
                rotation = r;
                var ps = parentT != null ? parentT.lossyScale : Vector3.one;
                ls = new Vector3(Div(s.x, ps.x), Div(s.y, ps.y), Div(s.z, ps.z));
            }
            Engine.RefreshTree(gameObject);
        }

        internal void AddChild(Transform child, int index)
        {
            child.Detach();
            child.parentT = this;
            if (index < 0)
                children.Add(child);
            else
                children.Insert(index, child);
        }

        internal void Detach()
        {
            if (parentT != null)
                parentT.children.Remove(this);
            parentT = null;
        }

        /// <summary>A new Transform taking the place of old one (AddComponent&lt;RectTransform&gt;).</summary>
        internal void TakeOver(Transform old)
        {
            lp = old.lp;
            lr = old.lr;
            ls = old.ls;
            children = old.children;
            foreach (var c in children)
                c.parentT = this;
            if (old.parentT != null)
            {
                parentT = old.parentT;
                parentT.children[parentT.children.IndexOf(old)] = this;
            }
            old.parentT = null;
            old.children = new List<Transform>();
        }

        public IEnumerator GetEnumerator()
        {
            return children.ToArray().GetEnumerator();
        }
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta = new Vector2(100f, 100f);

        /// <summary>The local position's x and y.</summary>
        public Vector2 anchoredPosition
        {
            get { return new Vector2(localPosition.x, localPosition.y); }
            set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
        }
    }
}
