// Stand-in for UnityEngine.AI.NavMeshAgent (Unity's navigation; Unity is not on this machine, README,
// "Stand-ins"). There is no NavMesh here: the agent walks in a straight line toward its destination at
// `speed` units per second, one step each frame, unless it is stopped, and stops on arrival.
namespace UnityEngine.AI
{
    public partial class NavMeshAgent : Behaviour
    {
        Vector3 m_Destination;

        public float radius { get; set; } = 0.5f;
        public float speed { get; set; } = 3.5f;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }

        public Vector3 destination
        {
            get => m_Destination;
            set => SetDestination(value);
        }

        public bool SetDestination(Vector3 target)
        {
            m_Destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            if (!hasPath || isStopped) return;
            Vector3 position = transform.position;
            float step = speed * Time.deltaTime;
            if (Vector3.Distance(position, m_Destination) <= step)
            {
                transform.position = m_Destination;
                hasPath = false;
            }
            else
            {
                transform.position = position + (m_Destination - position).normalized * step;
            }
        }
    }
}
