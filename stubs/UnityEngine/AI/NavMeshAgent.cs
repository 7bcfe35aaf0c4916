// Stand-in for UnityEngine.AI.NavMeshAgent: no navigation mesh; an agent moves straight to its destination at its speed.
using System.Linq;

namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance, LowQualityObstacleAvoidance, MedQualityObstacleAvoidance, GoodQualityObstacleAvoidance, HighQualityObstacleAvoidance }

    public class NavMeshAgent : Behaviour
    {
        private Vector3 _destination;
        public float speed { get; set; } = 3.5f;
        public float angularSpeed { get; set; } = 120;
        public float acceleration { get; set; } = 8;
        public float stoppingDistance { get; set; }
        public float radius { get; set; } = 0.5f;
        public bool updateRotation { get; set; } = true;
        public int avoidancePriority { get; set; } = 50;
        public ObstacleAvoidanceType obstacleAvoidanceType { get; set; } = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        public bool isStopped { get; set; }
        public bool hasPath { get; private set; }
        public Vector3 velocity { get; set; }
        public Vector3 destination { get => _destination; set => SetDestination(value); }

        public bool SetDestination(Vector3 target)
        {
            _destination = target;
            hasPath = true;
            return true;
        }
        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }
        public bool Warp(Vector3 position)
        {
            transform.position = position;
            ResetPath();
            return true;
        }

        internal static void StepAll(float dt)
        {
            foreach (var agent in Object.FindObjectsOfType<NavMeshAgent>().Where(a => a.enabled)) agent.Move(dt);
        }

        private void Move(float dt)
        {
            if (!hasPath || isStopped) { velocity = Vector3.zero; return; }
            var to = _destination - transform.position;
            to.y = 0;
            var distance = to.magnitude;
            if (distance <= Mathf.Max(stoppingDistance, 1e-3f)) { velocity = Vector3.zero; return; }
            var step = Mathf.Min(speed * dt, distance - stoppingDistance);
            velocity = to / distance * speed;
            transform.position += to / distance * step;
            if (updateRotation) transform.rotation = Quaternion.LookRotation(to);
        }
    }
}
