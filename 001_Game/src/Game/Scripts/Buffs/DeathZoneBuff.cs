using Game.Scripts.ArenaEvent;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Lasts as long as its spawned zone exists; destroying the zone elsewhere ends the buff.
    /// </summary>
    public class DeathZoneBuff : Buff
    {
        private DeathZoneBuffAsset _deathZoneBuffAsset;

        private DeathZone _deathZone;
        
        public override bool IsFinished => _deathZone == null;

        public override void Activate()
        {
            var player = Object.FindObjectOfType<Player>();

            // With no player, no zone is created, and IsFinished makes the buff end on the next
            // check.
            if (player == null)
                return;

            if (_deathZone == null)
                CreateDeathZone(player.transform);
            else
                _deathZone.Init(_deathZoneBuffAsset.DeathZoneData);
        }

        public override void Deactivate()
        {
            if (_deathZone == null)
                return;
            
            Object.Destroy(_deathZone.gameObject);
        }

        private void CreateDeathZone(Transform parent)
        {
            // Parented to the player so the zone follows it; local rotation is reset after
            // spawning.
            _deathZone = Object.Instantiate(_deathZoneBuffAsset.DeathZonePrefab, parent.position, Quaternion.identity, parent);
            _deathZone.transform.localRotation = Quaternion.identity;
            _deathZone.Init(_deathZoneBuffAsset.DeathZoneData);
        }
    }
}
