using System;

namespace Game.Scripts.Clone.AI.States
{
    /// <summary>
    /// A unit of the player's side runs on after its enemy while its swing plays: the hit lands on
    /// the clip's attack event, and at the clip's end the unit goes after its enemy again.
    /// </summary>
    [Serializable]
    public class RunAIState : UnitAIState
    {
        public override UnitActionType Type => UnitActionType.Run;

        public override void Start()
        {
            _context.OnAttackAnim = TryHitEnemy;
            _context.OnEndAttackAnim = OnEndAttackAnim;

            UpdatePosition();
        }

        public override void DoUpdate(float delta)
        {
            // With its enemy gone the unit is free again.
            if (EnemyData.HasEnemy() == false)
            {
                _context.ChangeState(UnitActionType.Free);
            }
        }

        private void OnEndAttackAnim()
        {
            _context.ChangeState(UnitActionType.MoveToTarget);
        }

        /// <summary>
        /// Unhooks animation callbacks so late events cannot reach this state after leaving it.
        /// </summary>
        public override void End()
        {
            _context.OnAttackAnim = null;
            _context.OnEndAttackAnim = null;
        }
    }
}
