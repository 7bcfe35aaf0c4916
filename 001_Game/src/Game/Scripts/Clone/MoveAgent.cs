/*
 * Wraps a NavMeshAgent to move a unit, report its position and forward, and work out where an
 * attacker should stand. A position set from outside is stored and applied by a coroutine.
 * MoveToTargetPosition later sends the agent to that stored point. Init must supply the collider
 * before GetAttackPosition is used.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Game.Scripts.Clone
{
    public partial class MoveAgent : MonoBehaviour, IPositionHolder, IGetPosition, IGetAttackPosition, ISetPosition
    {
        [SerializeField] private NavMeshAgent _agent;
        [SerializeField] private GeneralPackage.Scripts.Common.TransformRotator _transformRotator;
        
        private Transform _transform;
        private Collider _collider;
        private Vector3 _toPosition;
        
        public NavMeshAgent Agent => _agent;
        public GeneralPackage.Scripts.Common.TransformRotator TransformRotator => _transformRotator;
        public Transform GetTransform => _transform;
        public Vector3 GetPosition() => _transform.position;

        public float StopDistance => _agent.stoppingDistance;
        
        public Vector3 TargetPosition
        { 
            get => _agent.destination;
            set => _agent.destination = value;
        }

        public void Init(Collider collider)
        {
            _collider = collider;
        }

        /// <summary>
        /// The agent is warped to the transform's current position, so its internal position
        /// matches the transform after the holder state changes.
        /// </summary>
        public void UpdatePriority()
        {
            UpdateHolderState();
            _agent.Warp(_transform.position);
        }
        
        public bool IsMoved()
        {
            // The small threshold means a tiny leftover velocity counts as standing still.
            return _agent.velocity.magnitude > 0.0001f; 
        }

        public void StopMove()
        {
            _agent.isStopped = true;
        }

        /// <summary>
        /// Resumes the agent toward the last position given to SetPosition, not toward a value
        /// written through TargetPosition.
        /// </summary>
        public void MoveToTargetPosition()
        {
            _agent.isStopped = false;
            _agent.destination = _toPosition;
        }

        private void Teleport(Vector3 toPosition)
        {
            _toPosition = toPosition;
            
            // Unity cannot start a coroutine on an inactive object, so while inactive only the
            // target is stored.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(GoToPosition());
            }
        }

        public void SetPosition(Vector3 newPosition)
        {
            Teleport(newPosition);
        }

        public Vector3 GetForward()
        {
            return transform.forward;
        }

        /// <summary>
        /// Backs off from the unit along the line toward the attacker by the collider's z-extent
        /// plus the rotator's attack distance. For example, a unit at (0,0,10), an attacker at the
        /// origin, extent 1 and attack distance 2 give (0,0,7).
        /// </summary>
        public Vector3 GetAttackPosition(Vector3 from)
        {
            var position = transform.position;
            var direction = (position - from).normalized;
            
            return position - direction * (_collider.bounds.extents.z + _transformRotator.AttackDistance);
        }
    }
}
