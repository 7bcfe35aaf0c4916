using System;
using GeneralPackage.Buildings.Main.Scripts;
using Game.Scripts.Buildings;
using GeneralPackage.Items.Scripts;
using UnityEngine;

namespace Game.Scripts.Clone.AI
{
    /// <summary>
    /// Per-unit data shared by targets: side, target kind, health, damage and reward.
    /// </summary>
    public abstract class UnitData : ITargetData, IGetTeleportDestinationType
    {
        public CloneSide CloneSide => _cloneSide;
        public CloneTargetType CloneTargetType => _cloneTargetType;
        public float DetectRadius { get; set; }

        public TeleportDestinationType TeleportDestinationType => _teleportDestinationType;
        public IPositionHolder PositionHolder => _positionHolder;
        public Health Health => _health;
        /// <summary>
        /// Buff is a fraction: base 10 with buff 0.25 gives 10 * 1.25 = 12.5.
        /// </summary>
        public float Damage => _baseDamage * (1 + _buffDamagePercent);

        public Transform CenterPoint { get; set; }
        public Transform BuffPoint { get; set; }

        public Action<TeleportDestinationType> OnTeleportDestinationTypeChanged;

        public GiveItemsRewardData KillReward { get; private set; }
        public WeaponsHolder WeaponsHolder => _weaponsHolder;

        public abstract AbstractEnemyData EnemyData { get; }

        private readonly CloneSide _cloneSide;
        private readonly CloneTargetType _cloneTargetType;

        private readonly IPositionHolder _positionHolder;
        private readonly Health _health;

        private float _baseDamage;
        private float _buffDamagePercent;

        public CustomEffectData HitEffectData;

        private WeaponsHolder _weaponsHolder;
        private TeleportDestinationType _teleportDestinationType;

        public abstract ITargetData GetNearestEnemy();

        public void SetBaseDamage(float newDamage)
        {
            _baseDamage = newDamage;
        }

        public void SetBuffDamagePercent(float buffDamagePercent)
        {
            _buffDamagePercent = buffDamagePercent;
        }

        /// <summary>
        /// Replaces any earlier reward with a fresh one of the given count.
        /// </summary>
        public void SetKillReward(double count)
        {
            KillReward = new GiveItemsRewardData();
            KillReward.Init("Coin", count);
        }

        /// <summary>
        /// Listeners are notified on every call, even when the value is unchanged.
        /// </summary>
        public void SetTeleportDestinationType(TeleportDestinationType teleportDestinationType)
        {
            _teleportDestinationType = teleportDestinationType;
            OnTeleportDestinationTypeChanged?.Invoke(teleportDestinationType);
        }
        
        public void SetWeaponsHolder(WeaponsHolder weaponsHolder)
        {
            _weaponsHolder = weaponsHolder;
        }
    }
}
