/*
 * Attack logic that does nothing: every hook is empty and no target is ever found.
 */
using System.Collections.Generic;
using Game.Scripts.Clone.AI;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class DummyPlayerAttackLogic : AbstractAttackLogic
    {
        public override void DoUpdate(float deltaTime) {}

        public override void EndAttack() {}

        public override void AttackAnim() {}

        public override void EndAttackAnim() {}

        public override bool CanRotateUnitInIdle => false;

        public override bool TryGetPossibleTargets(out List<ITargetData> targets)
        {
            // An empty list, not null, is handed back so callers can still iterate it.
            targets = new List<ITargetData>();
            return false;
        }
    }
}
