using Game.Scripts.Clone.AI;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class PlayerBuff : Buff
    {
        private PlayerBuffAsset _playerBuffAsset;
        
        public static System.Action OnEnded;

        public override bool IsFinished => false;
        
        public override void Activate()
        {
            var player = Object.FindObjectOfType<Player>();

            player.Data.OnGetDamage += HealthHandler;
            // Overwrites any previous modifier; Deactivate sets it to zero rather than restoring.
            // The asset's percents are whole, the unit's are fractions: 25 gives 0.25.
            player.Data.SetBuffDamagePercent(_playerBuffAsset.AddDamagePercent / 100);

            player.Data.Health.SetBuffMaxHpPercent(_playerBuffAsset.AddMaxHpPercent / 100);
        }

        public override void Deactivate()
        {
            var player = Object.FindObjectOfType<Player>();

            // Skipped when the player is gone, leaving the health modifier registered.
            if (player == null)
                return;

            player.Data.Health.SetBuffMaxHpPercent(0);

            player.Data.OnGetDamage -= HealthHandler;
            player.Data.SetBuffDamagePercent(0);
        }

        /// <summary>
        /// Mirrors player health into the buff state after each hit.
        /// </summary>
        private void HealthHandler(ITargetData from, float damage)
        {
            State.ChangeHp(Object.FindObjectOfType<Player>().Data.Health.CurrentHp);
        }
    }
}
