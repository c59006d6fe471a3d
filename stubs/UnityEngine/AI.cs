// Stand-in for UnityEngine.AI, plain: a NavMeshAgent walks straight toward its destination at
// its speed and stops within stoppingDistance; without a destination it moves by the velocity the
// code sets, slowing by its acceleration; disabling it clears its path; NavMesh.SamplePosition
// answers the point itself.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0, LowQualityObstacleAvoidance = 1, MedQualityObstacleAvoidance = 2, GoodQualityObstacleAvoidance = 3, HighQualityObstacleAvoidance = 4 }
    public enum NavMeshPathStatus { PathComplete = 0, PathPartial = 1, PathInvalid = 2 }

    public partial struct NavMeshHit
    {
        public Vector3 position { get; set; }
        public float distance { get; set; }
        public bool hit { get; set; }
    }

    public static partial class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            // Always true here, with the source point as the hit at distance 0, unlike Unity,
            // which looks for the nearest navmesh point within maxDistance and returns false when
            // there is none.
            hit = new NavMeshHit { position = sourcePosition, distance = 0f, hit = true };
            return true;
        }
    }

    public partial class NavMeshAgent : Behaviour
    {
        static readonly List<NavMeshAgent> agents = new List<NavMeshAgent>();
        Vector3 destinationValue;
        bool hasDestination;

        public NavMeshAgent() { agents.Add(this); }

        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public bool updateRotation { get; set; } = true;
        public bool updatePosition { get; set; } = true;
        public bool isStopped { get; set; }
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public int avoidancePriority { get; set; } = 50;
        public Vector3 velocity { get; set; }
        /// <summary>
        /// Here only the enabled state counts; in Unity this is false for an agent that is not
        /// placed on a navmesh.
        /// </summary>
        public bool isOnNavMesh => isActiveAndEnabled;
        /// <summary>
        /// Fixed here: a path never goes stale and always reads complete, while Unity reports
        /// stale, partial and invalid paths.
        /// </summary>
        public bool isPathStale => false;
        public bool hasPath => hasDestination && isActiveAndEnabled;
        public NavMeshPathStatus pathStatus => NavMeshPathStatus.PathComplete;

        public Vector3 destination
        {
            get { return hasDestination ? destinationValue : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            if (!isActiveAndEnabled)
            {
                Debug.LogError("\"SetDestination\" can only be called on an active agent that has been placed on a NavMesh.");
                return false;
            }
            destinationValue = target;
            hasDestination = true;
            return true;
        }

        public void ResetPath() { hasDestination = false; velocity = Vector3.zero; }

        /// <summary>A disabled agent leaves the navmesh: it comes back with no path, still and not stopped.</summary>
        internal override void OnEngineDisable()
        {
            ResetPath();
            isStopped = false;
        }

        public void Move(Vector3 offset) { transform.position += offset; }

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0f, v.z);

        /// <summary>Straight toward the destination on the ground plane at its speed; the path ends within
        /// stoppingDistance. Without a destination, by the velocity the code sets.</summary>
        void Walk()
        {
            if (!hasDestination && !isStopped && updatePosition)
            {
                transform.position += velocity * Time.deltaTime;
                velocity = Vector3.MoveTowards(velocity, Vector3.zero, acceleration * Time.deltaTime);
                return;
            }
            if (!hasDestination || isStopped || !updatePosition)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 to = destinationValue - transform.position;
            to.y = 0f;
            float distance = to.magnitude;
            if (distance <= Mathf.Max(stoppingDistance, 0.01f))
            {
                velocity = Vector3.zero;
                if (stoppingDistance <= 0.01f) hasDestination = false;
                return;
            }
            float step = Mathf.Min(speed * Time.deltaTime, distance - Mathf.Min(stoppingDistance, distance));
            // Velocity jumps to full speed at once and the rotation snaps to the path, where Unity
            // ramps up by acceleration and turns at angularSpeed.
            velocity = to / distance * speed;
            transform.position += to / distance * step;
            if (updateRotation && to.sqrMagnitude > 1E-6f) transform.rotation = Quaternion.LookRotation(to);
        }

        internal static void StepAll()
        {
            agents.RemoveAll(a => a.destroyed);
            foreach (NavMeshAgent agent in agents.ToArray())
                if (agent.gameObject != null && agent.isActiveAndEnabled) agent.Walk();
        }
    }

    public partial class NavMeshObstacle : Behaviour
    {
        public bool carving { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
    }
}
