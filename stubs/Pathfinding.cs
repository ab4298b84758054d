// Stand-in for the A* Pathfinding Project's AIDestinationSetter and AIPath. No graph is searched:
// the agent moves in a straight line toward its destination, which is what its callers here need.
using UnityEngine;

namespace Pathfinding
{
    public class AIDestinationSetter : MonoBehaviour
    {
        public Transform target;

        private void Update()
        {
            if (target != null)
            {
                GetComponent<AIPath>().destination = target.position;
            }
        }
    }

    public class AIPath : MonoBehaviour
    {
        public float maxSpeed = 1;
        public float endReachedDistance = 0.2f;
        private Vector3? goal;

        public Vector3 destination
        {
            get { return goal ?? transform.position; }
            set { goal = value; }
        }

        public Vector3 desiredVelocity { get; private set; }

        private void Update()
        {
            Vector2 offset = destination - transform.position;
            desiredVelocity = offset.magnitude > endReachedDistance ? (Vector3)(offset.normalized * maxSpeed) : Vector3.zero;
            transform.position += desiredVelocity * Time.deltaTime;
        }
    }
}
