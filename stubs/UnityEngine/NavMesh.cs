// Stand-in for Unity's UnityEngine.AI: the whole ground plane y = 0 is the NavMesh; agents walk straight to their destination.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
        public bool hit;
        public float distance;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        /// <summary>Snaps to y = 0; true when the source is within maxDistance of it (areas ignored).</summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            float d = Mathf.Abs(sourcePosition.y);
            bool ok = d <= maxDistance;
            hit = new NavMeshHit
            {
                position = ok ? new Vector3(sourcePosition.x, 0f, sourcePosition.z) : Vector3.zero,
                hit = ok,
                distance = ok ? d : Mathf.Infinity,
            };
            return ok;
        }
    }

    /// <summary>Walks on y = 0 straight toward its destination at speed (scaled time), turning to
    /// face the way it goes, and stops within stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public Vector3 velocity;
        public bool isStopped;
        Vector3 target;
        bool path;

        public bool isOnNavMesh { get { return isActiveAndEnabled; } }

        public bool hasPath { get { return path; } }

        public Vector3 destination
        {
            get { return path ? target : transform.position; }
            set { SetDestination(value); }
        }

        /// <summary>Distance left on the ground plane; 0 with no path.</summary>
        public float remainingDistance
        {
            get
            {
                if (!path)
                    return 0f;
                var p = transform.position;
                return new Vector2(target.x - p.x, target.z - p.z).magnitude;
            }
        }

        public bool SetDestination(Vector3 position)
        {
            if (!isOnNavMesh)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            target = new Vector3(position.x, 0f, position.z);
            path = true;
            return true;
        }

        public void Stop() { isStopped = true; }
        public void Resume() { isStopped = false; }

        public void ResetPath()
        {
            path = false;
            velocity = Vector3.zero;
        }

        /// <summary>Puts the agent at the point (on the ground) and drops its path.</summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = new Vector3(newPosition.x, 0f, newPosition.z);
            ResetPath();
            return true;
        }

        void Move(float dt)
        {
            if (!path || isStopped || !isOnNavMesh)
                return;
            var p = transform.position;
            var to = new Vector3(target.x - p.x, 0f, target.z - p.z);
            float dist = to.magnitude;
            if (dist <= stoppingDistance || dist < 1e-4f)
            {
                velocity = Vector3.zero;
                return;
            }
            if (dt <= 0f)
                return;
            var dir = to / dist;
            float step = Mathf.Min(speed * dt, dist);
            transform.position = new Vector3(p.x + dir.x * step, 0f, p.z + dir.z * step);
            transform.rotation = Quaternion.LookRotation(dir);
            velocity = dir * (step / dt);
        }

        internal static void StepAll()
        {
            foreach (var go in Engine.objects.ToArray())
                if (!go.destroyed && go.activeInHierarchy && !go.IsAsset)
                    foreach (var c in go.components.ToArray())
                        if (c is NavMeshAgent agent)
                            agent.Move(Time.deltaTime);
        }
    }

    /// <summary>Holds its box; carves nothing.</summary>
    public class NavMeshObstacle : Behaviour
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
    }
}
