// Stand-in for Unity's Physics queries and trigger messages over the box colliders, with RaycastHit, QueryTriggerInteraction and LayerMask.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>UseGlobal (the default) leaves triggers out, as Ignore does; Collide takes them in.</summary>
    public enum QueryTriggerInteraction { UseGlobal, Ignore, Collide }

    public struct RaycastHit
    {
        public Vector3 point { get; internal set; }
        public Vector3 normal { get; internal set; }
        public float distance { get; internal set; }
        public Collider collider { get; internal set; }
        /// <summary>
        /// Always the collider's transform, unlike Unity, which gives the transform of the attached
        /// Rigidbody when there is one.
        /// </summary>
        public Transform transform { get { return collider != null ? collider.transform : null; } }
    }

    public struct LayerMask
    {
        /// <summary>
        /// Layer names come only from this fixed table, not from the project's layer settings as in
        /// Unity.
        /// </summary>
        static readonly Dictionary<string, int> layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
            { "NPC", 8 }, { "Bubble", 9 }, { "BubblePlace", 10 },
        };

        public int value;

        public static implicit operator int(LayerMask mask) { return mask.value; }
        public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }

        /// <summary>-1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            int layer;
            return layerName != null && layers.TryGetValue(layerName, out layer) ? layer : -1;
        }
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);
        public const int AllLayers = -1;

        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        static List<Collider> Colliders(int layerMask, QueryTriggerInteraction query)
        {
            var list = new List<Collider>();
            foreach (var go in Engine.objects)
            {
                if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy || go.IsAsset)
                    continue;
                foreach (var c in go.components)
                    if (c is Collider col && col.Live && (!col.isTrigger || query == QueryTriggerInteraction.Collide))
                        list.Add(col);
            }
            return list;
        }

        /// <summary>The nearest collider the ray enters within maxDistance (not one it starts inside).</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = Mathf.Infinity,
            int layerMask = DefaultRaycastLayers, QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(ray.origin, Vector3.zero, ray.direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        /// <summary>Sweeps the box (orientation ignored) along direction: the nearest hit within maxDistance.</summary>
        public static bool BoxCast(Vector3 center, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo,
            Quaternion orientation, float maxDistance = Mathf.Infinity, int layerMask = DefaultRaycastLayers,
            QueryTriggerInteraction queryTriggerInteraction = QueryTriggerInteraction.UseGlobal)
        {
            return Cast(center, halfExtents, direction, out hitInfo, maxDistance, layerMask, queryTriggerInteraction);
        }

        static bool Cast(Vector3 origin, Vector3 halfExtents, Vector3 direction, out RaycastHit hitInfo, float maxDistance,
            int layerMask, QueryTriggerInteraction query)
        {
            hitInfo = default(RaycastHit);
            var dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (var c in Colliders(layerMask, query))
            {
                var b = c.bounds;
                var grown = new Bounds(b.center, b.size + halfExtents * 2f);
                float enter;
                Vector3 normal;
                if (!grown.Enter(origin, dir, out enter, out normal) || enter < 0f || enter > maxDistance || enter >= best)
                    continue;
                best = enter;
                hitInfo = new RaycastHit { point = b.ClosestPoint(origin + dir * enter), normal = normal, distance = enter, collider = c };
            }
            return hitInfo.collider != null;
        }

        /// <summary>Colliders whose box comes within radius of position (triggers left out).</summary>
        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = AllLayers)
        {
            var found = new List<Collider>();
            foreach (var c in Colliders(layerMask, QueryTriggerInteraction.UseGlobal))
            {
                var b = c.bounds;
                if ((b.ClosestPoint(position) - position).sqrMagnitude <= radius * radius)
                    found.Add(c);
            }
            return found.ToArray();
        }

        /// <summary>Each frame: gravity on the bodies, then OnTriggerExit/Enter(other) for pairs that
        /// stopped/started overlapping (one a trigger, one of the two with a Rigidbody on it or a parent).</summary>
        internal static void Step()
        {
            // Bodies step with the frame's Time.deltaTime, unlike Unity, which steps physics at
            // the fixed timestep.
            foreach (var go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy && !go.IsAsset)
                    foreach (var c in go.components)
                        if (c is Rigidbody body)
                            body.Step(Time.deltaTime);

            var all = Colliders(AllLayers, QueryTriggerInteraction.Collide);
            var boxes = new Bounds[all.Count];
            var bodies = new Rigidbody[all.Count];
            for (int i = 0; i < all.Count; i++)
            {
                boxes[i] = all[i].bounds;
                bodies[i] = all[i].attachedRigidbody;
            }
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < all.Count; i++)
                for (int j = i + 1; j < all.Count; j++)
                {
                    if (!all[i].isTrigger && !all[j].isTrigger)
                        continue;
                    if (bodies[i] == (object)bodies[j])
                        continue;
                    if (boxes[i].Intersects(boxes[j]))
                        now.Add(all[i].id < all[j].id ? (all[i], all[j]) : (all[j], all[i]));
                }
            var before = touching;
            touching = now;
            foreach (var pair in before)
                if (!now.Contains(pair))
                {
                    Tell(pair.Item1, pair.Item2, "OnTriggerExit");
                    Tell(pair.Item2, pair.Item1, "OnTriggerExit");
                }
            // No OnTriggerStay is sent, unlike Unity, which sends it each physics step while a
            // pair keeps overlapping.
            foreach (var pair in now)
                if (!before.Contains(pair))
                {
                    Tell(pair.Item1, pair.Item2, "OnTriggerEnter");
                    Tell(pair.Item2, pair.Item1, "OnTriggerEnter");
                }
        }

        /// <summary>To the behaviours of the collider's object (and of its Rigidbody's object), if still there and active.</summary>
        static void Tell(Collider to, Collider other, string message)
        {
            if (to.destroyed || !to.gameObject.activeInHierarchy)
                return;
            to.gameObject.SendMessage(message, other);
            var body = to.attachedRigidbody;
            if (body != null && body.gameObject != to.gameObject && body.gameObject.activeInHierarchy)
                body.gameObject.SendMessage(message, other);
        }

        internal static void Clear() { touching = new HashSet<(Collider, Collider)>(); }
    }
}
