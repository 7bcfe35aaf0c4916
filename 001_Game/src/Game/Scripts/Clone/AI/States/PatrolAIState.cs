using System;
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
        /// The resolver's next point is taken, and the nearest enemy counts only within the detect
        /// radius around that point, not around the unit.
        /// </summary>
        protected override void UpdatePosition()
        {
            Vector3 point = Data.Resolver.GetNextPosition();

            if (TrySetNearestEnemy(point))
            {
                base.UpdatePosition();
            }
            else
            {
                // If no enemy is near the chosen point, the unit walks there and looks again once
                // the next idle period ends.
                Data.MoveAgent.Agent.isStopped = false;
                Data.MoveAgent.TargetPosition = point;
            }
        }

        private void TryStartIdle()
        {
            // Setting the destination to the current position stops the unit where it stands while
            // it idles.
            Data.MoveAgent.TargetPosition = Data.MoveAgent.transform.position;
            _idleLogic = new WaitTimeLogic(_idleTime, RestartIdleLogic);
        }

        private void RestartIdleLogic()
        {
            _idleLogic.SetProgress(_idleTime);
            // Each idle period ends with a look for an enemy around a new point.
            UpdatePosition();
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
            if (Data.EnemyData.HasEnemy())
            {
                _context.ChangeState(UnitActionType.MoveToTarget);
            }
        }
    }
}
