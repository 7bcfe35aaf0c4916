using System;
using AI;
using Game.Scripts.Clone.AI.Abilities;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Clone.AI.States
{
    [Serializable]
    public class MoveToTargetAIState : UnitAIState
    {
        [SerializeField] private float _updatePositionTime;
        
        private WaitTimeLogic _updatePositionLogic;
        
        public override UnitActionType Type => UnitActionType.MoveToTarget;

        public override void Start()
        {
            // The callback resets the progress to the full period, so the target position is
            // refreshed about once every _updatePositionTime seconds.
            _updatePositionLogic = serializable.CreateWaitTime(_updatePositionTime, RestartUpdatePositionLogic);
            UpdatePosition();
        }

        /// <summary>
        /// The target fields, and so the destination, change only when an enemy is found inside the
        /// discover distance; otherwise the previous destination is kept.
        /// </summary>
        protected override void UpdatePosition()
        {
            if (serializable.TryGetNearestEnemyInRadius(
                    out _targetTransform, out _targetCollider, serializable.Target.DiscoverDistance))
            {
                base.UpdatePosition();
            }
        }

        private void RestartUpdatePositionLogic()
        {
            _updatePositionLogic.SetProgress(_updatePositionTime);
        }
        
        public override void DoUpdate(float delta)
        {
            _updatePositionLogic.DoUpdate(delta);
            TryEnd();
        }

        private void TryEnd()
        {
            // With no target left the unit falls back to the free state.
            if (serializable.Target.HaveTarget != true)
            {
                SwitchState(UnitActionType.Free);
            }
            else
            {
                bool inAttackRadius = serializable.IsTargetInAttackRadius();
                // Abilities are checked in list order. Any ability that is already playing stops
                // the check, so the state does not switch in the middle of an attack. The first
                // ability that is ready wins while the target is in range.
                foreach (AttackAbility ability in serializable.AttackAbilities)
                {
                    if (ability.IsPlay())
                    {
                        return;
                    }

                    if (ability.IsAvailable() && inAttackRadius)
                    {
                        SwitchState(UnitActionType.Attack);
                        break;
                    }
                }
            }
        }
    }
}
