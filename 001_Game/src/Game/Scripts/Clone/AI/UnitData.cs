using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Buildings.Main.Scripts;
using Game.Scripts.Buildings;
using Game.Scripts.Controllers;
using Game.Scripts.Clone.AI.Datas;
using Game.Scripts.Upgrades;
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

        public event Action<TeleportDestinationType> OnTeleportDestinationTypeChanged;

        /// <summary>
        /// A unit at the base: whether it may pick targets outside the base, and whether it may
        /// pick targets inside it.
        /// </summary>
        public bool IsAttackToUnitInBase { get; set; }
        public bool CanAttackUnitInBase { get; set; }

        public GiveItemsRewardData KillReward { get; private set; }
        public WeaponsHolder WeaponsHolder => _weaponsHolder;
        /// <summary>
        /// Units that only mine hold their mining weapon by default, all others their attack one.
        /// </summary>
        public WeaponType DefaultWeaponType => _cloneTargetType == CloneTargetType.MiningObject ? WeaponType.Mining : WeaponType.Attack;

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

        /// <summary>
        /// Raised once per life when the unit's health runs out, with the unit that dealt the blow.
        /// </summary>
        public event Action<ITargetData> OnDie;
        public event Action<ITargetData, float> OnGetDamage;

        public bool IsDead => _health.IsDie;

        /// <summary>
        /// The units that have taken this one as their enemy.
        /// </summary>
        private readonly HashSet<ITargetData> _entities = new HashSet<ITargetData>();
        private TargetFilterableUnitPriority _enemyPriority;

        protected UnitData(CloneSide cloneSide, CloneTargetType cloneTargetType, IPositionHolder positionHolder)
        {
            _cloneSide = cloneSide;
            _cloneTargetType = cloneTargetType;
            _positionHolder = positionHolder;
            _health = new Health();

            SubscribeHealth();
        }

        public abstract ITargetData GetNearestEnemy();

        /// <summary>
        /// The nearest live unit within the radius of a side this one fights (clones, the player,
        /// the boss, drones); the player only while it takes one more attacker.
        /// </summary>
        protected ITargetData GetNearestHostileUnit(float radius)
        {
            Vector3 position = PositionHolder.GetPosition();

            return UnityEngine.Object.FindObjectsOfType<Unit>()
                .Select(unit => unit.Data)
                .Where(data => data != null && data != this && data.Health.HasHp && IsHostile(data.CloneSide))
                .Select(data => (data, sqrDistance: (data.PositionHolder.GetPosition() - position).sqrMagnitude))
                .Where(pair => pair.sqrDistance <= radius * radius)
                .OrderBy(pair => pair.sqrDistance)
                .Select(pair => pair.data)
                .FirstOrDefault(data => data is PlayerData == false || PlayerEnemyController.IsAwake == false ||
                                        PlayerEnemyController.Instance.TryAdd(this, false));
        }

        /// <summary>
        /// Every other side is fought, but the player's side does not fight itself.
        /// </summary>
        private bool IsHostile(CloneSide side)
        {
            return side != _cloneSide && (side.IsPlayerSide() && _cloneSide.IsPlayerSide()) == false;
        }

        /// <summary>
        /// The armour gives the base max HP and every weapon carried adds its damage to the base
        /// damage; current HP is left as it is.
        /// </summary>
        public void SetArmorAndWeapons(Armor armor, List<Weapon> weapons)
        {
            if (armor != null)
            {
                _health.SetBaseMaxHp(armor.MaxHp);
            }

            float damage = 0;
            weapons?.ForEach(weapon => damage += weapon.Damage);
            SetBaseDamage(damage);
        }

        /// <summary>
        /// Brings the unit back at full health; Health drops its listeners on death, so they are
        /// hooked again here.
        /// </summary>
        public void Respawn()
        {
            _health.RespawnWithMaxHp();
            SubscribeHealth();
        }

        private void SubscribeHealth()
        {
            _health.OnDie += OnHealthDie;
            _health.OnGetDamage += RaiseGetDamage;
        }

        private void RaiseGetDamage(ITargetData from, float damage)
        {
            OnGetDamage?.Invoke(from, damage);
        }

        /// <summary>
        /// The killer's side scores a kill and this side a death, once, when the health runs out; a
        /// blow from something that is no unit (a zone, a mine) counts as a kill by no side.
        /// </summary>
        private void OnHealthDie(ITargetData from)
        {
            var killerSide = from is UnitData killer ? killer.CloneSide : CloneSide.None;

            DamageManager.UpdateKillsAndDeaths(killerSide, _cloneSide);

            RaiseDie(from);
        }

        public void RaiseDie(ITargetData from)
        {
            OnDie?.Invoke(from);
        }

        public bool TryAddEntity(ITargetData entity)
        {
            if (IsDead) { return false; }

            return _entities.Add(entity);
        }

        public void RemoveEntity(ITargetData entity)
        {
            _entities.Remove(entity);
        }

        public void SetEnemy(ITargetData enemy)
        {
            EnemyData.SetEnemy(enemy);
        }

        /// <summary>
        /// Takes the nearest enemy unless the current one was chosen with a higher priority.
        /// </summary>
        public bool TrySetNewEnemy(TargetFilterableUnitPriority priority)
        {
            if (EnemyData.HasEnemy() && priority < _enemyPriority) { return false; }

            var enemy = GetNearestEnemy();

            if (enemy == null) { return false; }

            EnemyData.SetEnemy(enemy);
            _enemyPriority = priority;

            return EnemyData.Enemy == enemy;
        }

        /// <summary>
        /// Unhooks the health listeners and lets go of the units that target this one.
        /// </summary>
        public virtual void Clear()
        {
            _health.OnDie -= OnHealthDie;
            _health.OnGetDamage -= RaiseGetDamage;
            _entities.Clear();
        }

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
