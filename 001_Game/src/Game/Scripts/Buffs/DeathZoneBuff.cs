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
            var playerRobot = PlayerController.Instance.PlayerView.PlayerRobotView;

            // With no robot, no zone is created, and IsFinished makes the buff end on the next
            // check.
            if (playerRobot == null)
                return;

            if (_deathZone == null)
                CreateDeathZone(playerRobot.Main.transform);
            else
                _deathZone.DeathZoneData = _deathZoneBuffAsset.DeathZoneData;
        }

        public override void Deactivate()
        {
            if (_deathZone == null)
                return;
            
            Object.Destroy(_deathZone.gameObject);
        }

        private void CreateDeathZone(Transform parent)
        {
            // Parented to the robot so the zone follows it; local rotation is reset after
            // spawning.
            _deathZone = Object.Instantiate(_deathZoneBuffAsset.DeathZonePrefab, parent.position, Quaternion.identity, parent);
            _deathZone.transform.localRotation = Quaternion.identity;
            _deathZone.IsDamageMode = false;
            _deathZone.DeathZoneData = _deathZoneBuffAsset.DeathZoneData;
            _deathZone.Activate();
        }
    }
}
