/*
 * Base for attack logic: a per-frame update given elapsed time, attack and animation hooks, an
 * idle rotation rule and target lookup.
 */
using System.Collections.Generic;
using Game.Scripts.Clone.AI;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public abstract class AbstractAttackLogic
    {
        public abstract void DoUpdate(float deltaTime);
        public abstract void EndAttack();
        public abstract void AttackAnim();
        public abstract void EndAttackAnim();

        public abstract bool CanRotateUnitInIdle { get; }

        public abstract bool TryGetPossibleTargets(out List<ITargetData> targets);
    }
}
