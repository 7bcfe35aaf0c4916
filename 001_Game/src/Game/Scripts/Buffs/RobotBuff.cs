using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    /// <summary>
    /// Reports through ICanRegen that regeneration may always run while the robot is active.
    /// </summary>
    public class RobotBuff : Buff, ICanRegen
    {
        private RobotBuffAsset _robotBuffAsset;
        private HealthRegenLogic _healthRegenLogic;
        private Player _player;
        private GameObject _cone;
        public override bool IsFinished => TryFinish();

        /// <summary>
        /// The robot is over once the player's health is gone.
        /// </summary>
        private bool TryFinish()
        {
            return _player == null || _player.Data.Health.CurrentHp <= 0;
        }

        /// <summary>
        /// The player wears the robot's armour and weapons, regenerates by the robot's data and
        /// carries its cone.
        /// </summary>
        public override void Activate()
        {
            _player = Object.FindObjectOfType<Player>();
            UpgradeController.Instance.SetBuffEquip(_robotBuffAsset.Armor, _robotBuffAsset.Weapons);

            _healthRegenLogic = new HealthRegenLogic(this);
            _healthRegenLogic.Init(_player.Data.Health, _player.Data, _robotBuffAsset.RegenData, this, _player.ShowHealPoint);
            _player.HealthRegenLogics.AddLast(_healthRegenLogic);

            _cone = CloneFactory.CreateRobotConeGameObject(_player.Data, GeneralSettings.Instance.RobotConePrefab);
            _player.Data.OnGetDamage += OnGetDamage;
        }

        private void OnGetDamage(ITargetData data, float damage)
        {
            UpdateHpValue();
        }

        /// <summary>
        /// Keeps the player's health in the buff's state.
        /// </summary>
        private void UpdateHpValue()
        {
            State.ChangeHp(_player.Data.Health.CurrentHp);
        }

        /// <summary>
        /// The player's own gear comes back; the regen and the cone go.
        /// </summary>
        public override void Deactivate()
        {
            UpgradeController.Instance.SetBuffEquip(null, null);

            if (_cone != null)
                Object.Destroy(_cone);

            if (_player == null)
                return;

            _player.Data.OnGetDamage -= OnGetDamage;
            _player.HealthRegenLogics.Remove(_healthRegenLogic);
        }

        /// <summary>
        /// Returns true with no check of robot state or health.
        /// </summary>
        public bool CanRegen() => true;
    }
}
