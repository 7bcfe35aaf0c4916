using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Coroutine_;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public abstract class PlayerAttackLogic : AbstractAttackLogic
    {
        private const string IsAttackName = "IsAttack";
        /// <summary>
        /// The hash is computed once and shared; the constructor sets the same parameter by name.
        /// </summary>
        private static readonly int IsAttackHash = Animator.StringToHash(IsAttackName);
        
        private string CurrentIsAttackName;

        private IGetUnlocked _getUnlocked;
        protected PlayerAttackData _playerAttackData;
        private UnitData _unitData;
        private Animator _animator;

        protected bool _isAttack;

        protected UnitData Data => _unitData;
        /// <summary>
        /// False while the owner is frozen; no attack starts or ends then.
        /// </summary>
        protected bool IsUnlocked => _getUnlocked.GetIsUnlocked;
        private Weapon CurrentWeapon => _unitData.WeaponsHolder.CurrentWeapon;

        public PlayerAttackLogic(IGetUnlocked getUnlocked, PlayerAttackData playerAttackData)
        {
            _getUnlocked = getUnlocked;
            _unitData = playerAttackData.PlayerData;
            _animator = playerAttackData.AnimatorHolder?.GetAnimator();
            CurrentIsAttackName = IsAttackName;
            // The null-conditional skips the write when no animator is set.
            _animator?.SetBool(IsAttackName, _isAttack);
            _playerAttackData = playerAttackData;
        }

        public override void DoUpdate(float deltaTime)
        {
            // Each frame ends an attack that has lost its enemy, or else tries to start one.
            if (CanEndAttack())
            {
                EndAttack();
                return;
            }

            TryStartAttack();
        }

        private bool TryStartAttack()
        {
            if (!CanStartAttack())
                return false;
            
            StartAttack();
            return true;
        }

        protected virtual bool CanStartAttack()
        {
            return IsUnlocked && Data.EnemyData.Enemy == null && !_isAttack;
        }

        private void StartAttack()
        {
            _isAttack = true;
            
            // The enemy is cleared before searching, so a failed search leaves no stale enemy.
            _unitData.SetEnemy(null);

            TryFindTarget();
        }

        public override void EndAttack()
        {
            if (!_isAttack)
                return;

            _isAttack = false;
            _animator?.SetBool(CurrentIsAttackName, _isAttack);
        }
        
        /// <summary>
        /// Fires only while attacking, at the enemy held at this moment.
        /// </summary>
        public override void AttackAnim()
        {
            if (!_isAttack)
                return;
            
            CoroutineController.Start(ShotCoroutine(CurrentWeapon.TimeFlightBullet,
                CurrentWeapon.BulletPrefab, _unitData, _unitData.EnemyData.Enemy));
        }

        public override void EndAttackAnim()
        {
            // Runs only after the attack has ended, and keeps the attack animation on while the
            // held enemy's health is above zero.
            if (_isAttack)
                return;
            
            _animator?.SetBool(CurrentIsAttackName, _unitData.EnemyData.Enemy != null && Data.EnemyData.Enemy.Health.CurrentHp > 0);
        }

        protected virtual bool CanEndAttack()
        {
            return IsUnlocked && Data.EnemyData.Enemy == null && _isAttack;
        }

        private bool TryFindTarget()
        {
            if (!TryConfirmTarget(out var targets))
            {
                return false;
            }
            
            // The weapon's search gives at most one candidate, which becomes the enemy.
            _unitData.SetEnemy(targets[0]);

            // _isAttack is already true here, so this switches the attack animation on.
            _animator?.SetBool(CurrentIsAttackName, _isAttack);
            
            return true;
        }
        

        private bool TryConfirmTarget(out List<ITargetData> targets) => TryGetPossibleTargets(out targets);

        /// <summary>
        /// A unit that cannot turn while idle only finds targets inside its weapon's cone.
        /// </summary>
        public override bool TryGetPossibleTargets(out List<ITargetData> targets) =>
            CurrentWeapon.TryFindPlayerTarget(_playerAttackData, out targets, !CanRotateUnitInIdle);

        /// <summary>
        /// A new copy of the bullet prefab is created at the weapon's shot point.
        /// The hit lands when its flight is over; an enemy found dead then is let go.
        /// </summary>
        private IEnumerator ShotCoroutine(float timeFlightBullet, GameObject bullet, UnitData unitData, ITargetData enemyData)
        {
            Transform shotPoint = unitData.WeaponsHolder.CurrentWeapon.ShotPoint;
            Object.Instantiate(bullet, shotPoint.position, shotPoint.rotation);
            yield return new WaitForSeconds(timeFlightBullet);

            DamageManager.Damage(unitData, enemyData, unitData.HitEffectData, true);
            if (enemyData.IsDead && unitData.EnemyData.Enemy == enemyData)
                unitData.SetEnemy(null);
                yield break;
        }
    }
}
