using System;
using AI;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class PatrolAIState : UnitAIState
    {
        [SerializeField] private float _idleTime;
        
        private WaitTimeLogic _idleLogic;

        public override UnitActionType Type => UnitActionType.Patrol;

        public override void Start()
        {
            TryStartIdle();
        }

        /// <summary>
        /// A random point in the target area is picked, and the search for the nearest enemy runs
        /// around that point, not around the unit.
        /// </summary>
        protected override void UpdatePosition()
        {
            _targetPosition = serializable.GetRandomTargetAreaPosition();
            
            if (serializable.TryGetNearestEnemy(
                    _targetPosition, out _targetTransform, out _targetCollider, serializable.UnitAttributes.DiscoverDistance))
            {
                base.UpdatePosition();
            }
            else
            {
                // If no enemy is near the chosen point, a simple wait replaces the restarting
                // timer, so the idle cycle ends after this wait.
                _idleLogic = serializable.CreateSimpleWaitTime(_idleTime);
            }
        }

        private void TryStartIdle()
        {
            // Setting the destination to the current position stops the unit where it stands while
            // it idles.
            _unitNavigation.SetDestination(serializable.CurrentPosition);
            _idleLogic = serializable.CreateWaitTime(_idleTime, RestartIdleLogic);
        }

        private void RestartIdleLogic()
        {
            _idleLogic.SetProgress(_idleTime);
        }
        
        public override void DoUpdate(float delta)
        {
            _idleLogic.DoUpdate(delta);
            
            TryEnd();
        }

        private void TryEnd()
        {
            // Only an acquired target moves the unit on to chasing; patrolling itself never ends
            // otherwise.
            if (serializable.Target.HaveTarget == true)
            {
                SwitchState(UnitActionType.MoveToTarget);
            }
        }
    }
}
