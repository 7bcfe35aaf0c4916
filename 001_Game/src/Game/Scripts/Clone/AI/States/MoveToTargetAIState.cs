using System;
using Game.Scripts.Clone.AI.Abilities;
using Game.Scripts.Upgrades;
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
            _updatePositionLogic = new WaitTimeLogic(_updatePositionTime, RestartUpdatePositionLogic);
            UpdatePosition();
        }

        /// <summary>
        /// The enemy changes only when an enemy is found inside the detect radius; the destination
        /// follows the enemy the unit has.
        /// </summary>
        protected override void UpdatePosition()
        {
            if (TrySetNearestEnemy(Data.MoveAgent.transform.position) || Data.EnemyData.HasEnemy())
            {
                base.UpdatePosition();
            }
        }

        private void RestartUpdatePositionLogic()
        {
            _updatePositionLogic.SetProgress(_updatePositionTime);
            UpdatePosition();
        }
        
        public override void DoUpdate(float delta)
        {
            _updatePositionLogic.DoUpdate(delta);
            TryEnd();
        }

        private void TryEnd()
        {
            // With no target left the unit falls back to the free state.
            if (Data.EnemyData.HasEnemy() == false)
            {
                _context.ChangeState(UnitActionType.Free);
            }
            else
            {
                // A clone attacks with the weapon it holds, which has no cooldown or playing state
                // of its own: it is ready while shown, and the state switches once the enemy is
                // inside that weapon's attack radius.
                Weapon weapon = Data.WeaponsHolder.CurrentWeapon;

                if (weapon != null && AIUnitUtils.IsNear(
                        Data.EnemyData.Enemy.PositionHolder.GetPosition(), Data.MoveAgent.transform.position, weapon.AttackRadius))
                {
                    _context.ChangeState(UnitActionType.Attack);
                    }
                }
            }
        }
    }
