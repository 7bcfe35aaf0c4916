using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Ends when the drone is gone or its health reaches zero.
    /// </summary>
    public class DroneBuff : Buff, ICanRegen
    {
        private DroneBuffAsset _droneBuffAsset;
        private HealthRegenLogic _healthRegenLogic;
        private Drone _drone;
        
        public override bool IsFinished => _drone == null || TryFinish();

        private bool TryFinish()
        {
            return _drone.Health.Value <= 0;
        }

        public override void Activate()
        {
            // Repeat activation keeps the existing drone rather than building a second.
            if (_drone != null)
                return;
            
            _healthRegenLogic = new HealthRegenLogic(this);

            PlayerRobotView playerRobotView = PlayerController.Instance.PlayerView.PlayerRobotView;

            _drone = _droneBuffAsset.Prefab.BuiltOn(playerRobotView.Main.BuiltBuildingHole, _droneBuffAsset.Armor,
                _droneBuffAsset.Weapons, _droneBuffAsset.RegenData,
                _droneBuffAsset.TeleportDestinationType, _healthRegenLogic);
            // Health starts from full armor durability.
            _drone.Health.Init(_droneBuffAsset.Armor.MaxHp);

            _drone.TakenDamageHandlers += OnGetDamage;
        }

        private void OnGetDamage(ITargetData data, float damage)
        {
            // Mirrors drone HP into the buff state after each hit.
            UpdateHpValue();
        }

        private void UpdateHpValue()
        {
            State.ChangeHp(_drone.Health.Value);
        }

        public override void Deactivate()
        {
            if (_drone == null)
                return;
            
            _drone.TakenDamageHandlers -= OnGetDamage;
            
            // The handler is unsubscribed first so the death does not write HP again.
            _drone.OnDeath();
        }

        /// <summary>
        /// Regen stops once the drone reference is cleared.
        /// </summary>
        public bool CanRegen()
        {
            return _drone != null;
        }
    }
}
