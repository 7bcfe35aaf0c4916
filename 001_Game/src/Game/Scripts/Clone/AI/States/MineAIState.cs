using System;

namespace Game.Scripts.Clone.AI.States
{
    /// <summary>
    /// Works the mining object set as the unit's enemy: walks to it, swings at it while it is in
    /// reach, and looks for the next one once it is mined out.
    /// </summary>
    [Serializable]
    public class MineAIState : UnitAIState
    {
        private bool _isSwinging;

        public override UnitActionType Type => UnitActionType.Mine;

        public override void Start()
        {
            _context.OnAttackAnim = TryHitEnemy;
            _context.OnEndAttackAnim = OnEndAttackAnim;
            _isSwinging = false;

            UpdatePosition();
        }

        public override void DoUpdate(float delta)
        {
            if (EnemyData.HasEnemy() == false)
            {
                _context.ChangeState(UnitActionType.SearchMiningObject);
                return;
            }

            if (_isSwinging == false && IsEnemyInReach())
            {
                StopMove();
                _isSwinging = true;
                PlayAttack();
            }
        }

        private void OnEndAttackAnim()
        {
            _isSwinging = false;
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
