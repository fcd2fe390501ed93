// Stand-in for Unity's navigation (UnityEngine.AI): the ground is the plane y = 0 everywhere and an
// agent walks straight at its destination; not the Unity engine.
namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = new Vector3(sourcePosition.x, 0, sourcePosition.z) };
            return System.Math.Abs(sourcePosition.y) <= maxDistance;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f, stoppingDistance;
        public Vector3 destination;
        public bool isStopped, hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void Stop() => isStopped = true;

        /// <summary>One frame's walk toward the destination, halting within stoppingDistance.</summary>
        internal void Move()
        {
            if (!enabled || isStopped || !hasPath) return;
            Vector3 to = destination - transform.position;
            float left = to.magnitude - stoppingDistance;
            if (left <= 0) return;
            transform.position += to.normalized * System.Math.Min(left, speed * Time.deltaTime);
        }
    }
}
