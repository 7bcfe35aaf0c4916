using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Never finishes by itself; only a forced end removes it.
    /// </summary>
    public class PlayerWeaponBuff : Buff
    {
        private PlayerWeaponBuffAsset _playerWeaponBuffAsset;
        
        public static System.Action OnEnded;

        public override bool IsFinished => false;
        
        public override void Activate()
        {
            // The player fights with the buff's bonus weapon while the buff lasts.
            Object.FindObjectOfType<Player>().SetBonusWeapon(_playerWeaponBuffAsset.BonusWeapon);
        }

        public override void Deactivate()
        {
            var player = Object.FindObjectOfType<Player>();

            // Skipped when the player is gone.
            if (player == null)
                return;
            
            player.SetBonusWeapon(null);
        }
    }
}
