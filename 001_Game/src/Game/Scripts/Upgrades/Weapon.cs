/*
 * Holds one weapon's inspector-set stats and visuals and finds what the player can hit with it.
 * The target searches take the player's position and facing from the attack data. They accept a
 * target whose edge lies inside the attack radius and, when asked, whose direction lies within
 * half the attack angle of the facing. StartAttackEffect plays area effects when an attack starts.
 * The weapon also keeps the copies handed to units through TryAddWeaponView and destroys them when
 * it is cleared or destroyed.
 */
using System.Collections.Generic;
using GeneralPackage.Buildings.Main.Scripts;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Mining;
using GeneralPackage.Scripts.Controllers;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace Game.Scripts.Upgrades
{
    public class Weapon : MonoBehaviour
    {
        [SerializeField] private int _level;
        [SerializeField] private float _damage;
        [SerializeField] private WeaponType _weaponType;
        [SerializeField] private Transform _hitPoint;
        [SerializeField] private double _killReward;
        [SerializeField] private AttackType _attackType;
        [SerializeField] private bool _withBullet;
        [SerializeField] private GameObject _bulletPrefab;
        [SerializeField] private Transform _shotPoint;
        [SerializeField] private float _timeFlightBullet;
        [SerializeField] private bool _useAnotherAttackAnimationTrigger;
        [SerializeField] private string _newAttackAnimationTrigger;
        /// <summary>
        /// SerializeReference lets this list hold subclasses of CustomEffectData, such as
        /// AoeEffectData.
        /// </summary>
        [SerializeReference] private List<CustomEffectData> _startAttackEffectDatas;
        [SerializeField] private float _attackRadius;
        [SerializeField] private float _attackAngle;
        [SerializeField] private CustomEffect _hitEffect;
        [SerializeField] private Sprite _icon;
        [SerializeField] private ParticleSystem _sprayEffect;
        [SerializeField] private bool _onGround;

        /// <summary>
        /// Copies of this weapon that units carry; Clear destroys them.
        /// </summary>
        private readonly List<Weapon> _weaponViews = new List<Weapon>();
        
        public int Level => _level;
        /// <summary>
        /// Virtual, so a subclass can compute damage instead of returning the stored value.
        /// </summary>
        public virtual float Damage => _damage;
        public WeaponType WeaponType => _weaponType;
        public Transform HitPoint => _hitPoint;
        public double KillReward => _killReward;
        public AttackType AttackType => _attackType;
        public bool WithBullet => _withBullet;
        public GameObject BulletPrefab => _bulletPrefab;
        public Transform ShotPoint => _shotPoint;
        public float TimeFlightBullet => _timeFlightBullet;
        public bool UseAnotherAttackAnimationTrigger => _useAnotherAttackAnimationTrigger;
        public string NewAttackAnimationTrigger => _newAttackAnimationTrigger;
        public float AttackRadius => _attackRadius;
        public float AttackAngle => _attackAngle;
        public CustomEffect HitEffect => _hitEffect;
        public Sprite Icon => _icon;
        public ParticleSystem SprayEffect
        {
            get => _sprayEffect;
            set => _sprayEffect = value;
        }
        /// <summary>
        /// A weapon lying on the ground is not held, so it cannot be shown as a unit's weapon.
        /// </summary>
        public bool OnGround => _onGround;

        /// <summary>
        /// Always checks the angle, so only targets in front of the player count.
        /// </summary>
        public bool CanShowForPlayer(PlayerAttackData data, out List<ITargetData> targets) =>
            TryFindPlayerTarget(data, out targets, true);

        /// <summary>
        /// Awake runs Init once for each instance; subclasses put their setup in the override.
        /// </summary>
        private void Awake() => Init();

        protected virtual void Init()
        {
        }

        /// <summary>
        /// The search entry point. By default it looks only for enemy clones, and a subclass can
        /// send it elsewhere.
        /// </summary>
        public virtual bool TryFindPlayerTarget(PlayerAttackData data, out List<ITargetData> targets, bool checkAngle) =>
            TryFindPlayerAttackTarget(data, out targets, checkAngle);

        protected virtual bool TryFindPlayerAttackTarget(PlayerAttackData data, out List<ITargetData> targets,
            bool checkAngle)
        {
            targets = null;
            float radiusSqr = AttackRadius * AttackRadius;
            // Half the cone: with AttackAngle 90, a clone up to 45 degrees off the facing passes.
            // The value is kept in radians to match the converted Vector3.Angle result below.
            float maxAngleRadian = AttackAngle / 2 * Mathf.Deg2Rad;
            Vector3 position = data.PlayerData.PositionHolder.GetPosition();

            // Returns the first clone that passes every check, in the order CloneManager gives
            // them, not the nearest one; the out list then holds just that clone.
            foreach (Clone.Clone clone in CloneManager.GetClones())
            {
                // Dead clones and clones on the player's side are never targets.
                if (clone.Data.IsDead || clone.Data.CloneSide.IsPlayerSide())
                    continue;

                // Clones count from their edge: the distance is held against the two radii summed,
                // squared. With radius 3, clone radius 1 and a 3.5 distance, 12.25 is not above
                // 9 + 1 * 7 = 16, so it is hit.
                if ((position - clone.transform.position).sqrMagnitude > radiusSqr + clone.Radius * (2 * AttackRadius + clone.Radius))
                    continue;

                if (checkAngle && Vector3.Angle(data.PlayerData.PositionHolder.GetForward(), clone.transform.position - position) * Mathf.Deg2Rad >
                    maxAngleRadian)
                    continue;

                targets = new List<ITargetData> { clone.Data };

                return true;
            }

            return false;
        }

        /// <summary>
        /// Runs the same checks as the clone search over every MiningObject and skips any target
        /// with zero or fewer HP.
        /// </summary>
        protected virtual bool TryFindPlayerMiningTarget(PlayerAttackData data, out List<ITargetData> targets,
            bool checkAngle)
        {
            targets = null;
            float radiusSqr = AttackRadius * AttackRadius;
            float maxAngleRadian = AttackAngle / 2 * Mathf.Deg2Rad;
            Vector3 position = data.PlayerData.PositionHolder.GetPosition();

            foreach (MiningObject currentTarget in MiningObject.MiningObjects)
            {
                if (currentTarget.Data.Health.CurrentHp <= 0)
                    continue;

                // Uses the same edge rule as for clones: the bound equals (AttackRadius + target
                // radius) squared.
                if ((position - currentTarget.transform.position).sqrMagnitude > radiusSqr + currentTarget.Radius * (2 * AttackRadius + currentTarget.Radius))
                    continue;

                if (checkAngle && Vector3.Angle(data.PlayerData.PositionHolder.GetForward(), currentTarget.transform.position - position) * Mathf.Deg2Rad >
                    maxAngleRadian)
                    continue;

                targets = new List<ITargetData> { currentTarget.Data };

                return true;
            }

            return false;
        }
        
        public void StartAttackEffect()
        {
            if (_startAttackEffectDatas == null)
                return;

            foreach (var effectData in _startAttackEffectDatas)
            {
                switch (effectData)
                {
                    // Only AoeEffectData entries act, and other effect types are passed over. The
                    // area effect starts after the entry's delay and uses this weapon's radius and
                    // hit effect.
                    case AoeEffectData aoeEffectData:
                        AOEEffect.Instance.StartEffectAfter(aoeEffectData.Delay, AttackRadius, HitEffect);
                        break;
                }
            }
        }

        /// <summary>
        /// False when the view is already one of this weapon's copies.
        /// </summary>
        public bool TryAddWeaponView(Weapon weaponView)
        {
            if (_weaponViews.Contains(weaponView))
                return false;

            _weaponViews.Add(weaponView);
            return true;
        }

        /// <summary>
        /// Destroying the weapon also destroys its copies.
        /// </summary>
        private void OnDestroy() => Clear();

        public virtual void Clear()
        {
            // Destroys each copy's GameObject, then empties the list so a later Clear does not
            // reach them again.
            _weaponViews.ForEach(weaponView => Destroy(weaponView.gameObject));
            _weaponViews.Clear();
        }
    }
}
