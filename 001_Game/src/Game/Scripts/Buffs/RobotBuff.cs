using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Reports through ICanRegen that regeneration may always run while the robot is active.
    /// </summary>
    public class RobotBuff : Buff, ICanRegen
    {
        private RobotBuffAsset _robotBuffAsset;
        private HealthRegenLogic _healthRegenLogic;
        public override bool IsFinished { get; }

        /// <summary>
        /// As shown it never finishes the buff, so callers always get false.
        /// </summary>
        private bool TryFinish()
        {
            return false;
        }

        public override void Activate()
        {
        }

        private void OnGetDamage(ITargetData data, float damage)
        {
        }

        private void UpdateHpValue()
        {
        }

        public override void Deactivate()
        {
        }

        /// <summary>
        /// Returns true with no check of robot state or health.
        /// </summary>
        public bool CanRegen() => true;
    }
}
