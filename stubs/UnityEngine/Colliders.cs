// Stand-in for Unity's Collider, BoxCollider and Rigidbody: world-space boxes and a body that falls to the ground plane y = 0.
using System;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        /// <summary>The world-space box.</summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        /// <summary>The Rigidbody on this object or a parent.</summary>
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (var t = transform; t != null; t = t.parentT)
                {
                    var body = t.gameObject.GetComponent<Rigidbody>();
                    if (body != null)
                        return body;
                }
                return null;
            }
        }

        /// <summary>Takes part in physics: enabled, on an active scene object.</summary>
        internal bool Live
        {
            get { return enabled && !destroyed && gameObject.activeInHierarchy && !gameObject.IsAsset; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center = Vector3.zero;

        /// <summary>The axis-aligned box around the turned, scaled box.</summary>
        public override Bounds bounds
        {
            get
            {
                var t = transform;
                var rot = t.rotation;
                var half = Vector3.Scale(size, t.lossyScale) * 0.5f;
                var ax = rot * new Vector3(half.x, 0f, 0f);
                var ay = rot * new Vector3(0f, half.y, 0f);
                var az = rot * new Vector3(0f, 0f, half.z);
                var extents = new Vector3(
                    Math.Abs(ax.x) + Math.Abs(ay.x) + Math.Abs(az.x),
                    Math.Abs(ax.y) + Math.Abs(ay.y) + Math.Abs(az.y),
                    Math.Abs(ax.z) + Math.Abs(ay.z) + Math.Abs(az.z));
                return new Bounds(t.TransformPoint(center), extents * 2f);
            }
        }
    }

    /// <summary>Moves at once (MovePosition, MoveRotation); gravity pulls a non-kinematic body down
    /// to y = 0, where it stops.</summary>
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;
        public bool useGravity = true;
        public float mass = 1f;

        public void MovePosition(Vector3 position) { transform.position = position; }

        public void MoveRotation(Quaternion rotation) { transform.rotation = rotation; }

        /// <summary>A force over one 0.02 s physics step, as Unity's default ForceMode.Force.</summary>
        public void AddForce(Vector3 force)
        {
            if (!isKinematic)
                velocity += force * (0.02f / mass);
        }

        internal void Step(float dt)
        {
            if (isKinematic || dt <= 0f)
                return;
            var p = transform.position;
            if (p.y <= 0f && velocity == Vector3.zero)
            {
                // The ground holds a body that was moved into it (MovePosition below y = 0).
                if (p.y < 0f)
                    transform.position = new Vector3(p.x, 0f, p.z);
                return;
            }
            if (useGravity)
                velocity += new Vector3(0f, -9.81f * dt, 0f);
            p += velocity * dt;
            if (p.y <= 0f && velocity.y <= 0f)
            {
                p.y = 0f;
                velocity = Vector3.zero;
            }
            transform.position = p;
        }
    }
}
