/*
 * A buff that spawns a drone at the player's drone point, attaches a health regen logic to it, and
 * copies the drone's HP into the buff state after each hit. The buff counts as finished once the
 * drone is gone or its HP reaches zero, and Deactivate destroys the drone.
 */
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    public class DroneBuff : Buff, ICanRegen
    {
        private DroneBuffAsset _droneBuffAsset;
        private HealthRegenLogic _healthRegenLogic;
        private Drone _drone;
        
        /// <summary>
        /// Unity treats a destroyed drone as null, so destroying the drone also finishes the buff.
        /// Example: a hit that leaves the drone at 0 HP ends the buff on the controller's next
        /// check.
        /// </summary>
        public override bool IsFinished => _drone == null || TryFinish();

        private bool TryFinish()
        {
            return _drone.Data.Health.CurrentHp <= 0;
        }

        public override void Activate()
        {
            // A repeat activation, such as when an asset update reuses this buff, keeps the
            // existing drone instead of spawning a second one.
            if (_drone != null)
                return;

            // With no player in the scene no drone is made, and IsFinished ends the buff on the next
            // check.
            if (Object.FindObjectOfType<Player>() == null)
                return;
            
            _healthRegenLogic = new HealthRegenLogic(this);

            // The drone appears at the player's next drone point.
            Transform dronePoint = Object.FindObjectOfType<Player>().DronePoint;

            _drone = Object.Instantiate(_droneBuffAsset.Prefab, dronePoint.position, dronePoint.rotation);
            _drone.Init(CloneTargetType.Clone, _droneBuffAsset.TeleportDestinationType, _droneBuffAsset.Armor,
                _droneBuffAsset.Weapons, 0);
            _healthRegenLogic.Init(_drone.Data.Health, _drone.Data, _droneBuffAsset.RegenData, this,
                _drone.SpawnEffectPoint);
            _drone.HealthRegenLogics.AddLast(_healthRegenLogic);
            _drone.PostInit();
            // The base max HP is set after PostInit, and then the drone respawns with full health
            // at that value.
            _drone.Data.Health.SetBaseMaxHp(_droneBuffAsset.Armor.MaxHp);
            _drone.Data.Health.RespawnWithMaxHp();

            _drone.Data.OnGetDamage += OnGetDamage;
        }

        private void OnGetDamage(ITargetData data, float damage)
        {
            UpdateHpValue();
        }

        private void UpdateHpValue()
        {
            State.ChangeHp(_drone.Data.Health.CurrentHp);
        }

        public override void Deactivate()
        {
            if (_drone == null)
                return;
            
            _drone.Data.OnGetDamage -= OnGetDamage;
            
            // The handler is unsubscribed first so the removal does not write HP again.
            Object.Destroy(_drone.gameObject);
        }

        /// <summary>
        /// The regen logic is given this object, and regen is allowed only while the drone exists.
        /// </summary>
        public bool CanRegen()
        {
            return _drone != null;
        }
    }
}
