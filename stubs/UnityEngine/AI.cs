// Stand-in for the Unity engine's navigation (UnityEngine.AI), plain: the whole ground is the
// NavMesh, and an agent walks straight to its destination at its speed, once a frame.
using System;

namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        [NonSerialized] Vector3 destination;
        [NonSerialized] bool hasPath;

        public Vector3 velocity { get; private set; }

        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, destination) : 0; } }

        public bool isOnNavMesh { get { return enabled && !destroyed && gameObject.activeInHierarchy; } }

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            Vector3 way = hasPath ? destination - transform.position : Vector3.zero;
            float step = speed * Time.deltaTime;
            if (way.magnitude <= step)
            {
                if (hasPath) transform.position = destination;
                velocity = Vector3.zero;
                return;
            }
            velocity = way.normalized * speed;
            transform.position += way.normalized * step;
        }
    }

    public class NavMeshPath
    {
    }

    public static class NavMesh
    {
        /// <summary>Every point is on the plain NavMesh, so a path is always found.</summary>
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            return true;
        }
    }
}
