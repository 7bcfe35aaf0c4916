/*
 * A scene component, started through NeedActivateView, that holds a NavMeshAgent and one
 * serialized patrol path, plus a PatrolPath and the next target position at runtime.
 */
using UnityEngine;
using UnityEngine.AI;

namespace Game.Scripts.Clone.AI
{
    public class PatrolMovement : NeedActivateView
    {
        [SerializeField] private NavMeshAgent _agent;
        [SerializeField] private PatrolPathData _data;

        private PatrolPath _patrolPath;
        private Vector3 _nextPosition;
        
        public override void Init() { }
        
        private void GoToNextPoint() { }

        private void Update() { }

        private void UpdateMovement() { }
    }
}
