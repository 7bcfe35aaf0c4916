using System.Collections;
using System.Collections.Generic;
using Game.Scripts.Buildings;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Buildings.Main.Scripts;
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

        protected bool _isAttack;

        protected UnitData Data => _unitData;

        public PlayerAttackLogic(IGetUnlocked getUnlocked, PlayerAttackData playerAttackData)
        {
            _getUnlocked = getUnlocked;
            CurrentIsAttackName = IsAttackName;
            // The null-conditional skips the write when no animator is set.
            _animator?.SetBool(IsAttackName, _isAttack);
            _playerAttackData = playerAttackData;
        }

        public override void DoUpdate(float deltaTime)
        {
            // Each frame only tries to start an attack; ending goes through EndAttack.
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
            return false;
        }

        private void StartAttack()
        {
            _isAttack = true;
            
            // Target is cleared before searching, so a failed search leaves no stale Target.
            _unitData.Target = null;

            TryFindTarget();
        }

        public override void EndAttack()
        {
            if (!_isAttack)
                return;

            _isAttack = false;
            _animator?.SetBool(IsAttackHash, _isAttack);
        }
        
        /// <summary>
        /// Fires only while attacking, at the enemy held at this moment.
        /// </summary>
        public override void AttackAnim()
        {
            if (!_isAttack)
                return;
            
            StartCoroutine(ShotCoroutine(_projectileData.FlightTimeProjectile,
                _projectileData.CurrentProjectile, _unitData, _unitData.Enemy));
        }

        public override void EndAttackAnim()
        {
            // Runs only after the attack has ended, and keeps the attack animation on while the
            // held enemy's health is above zero.
            if (_isAttack)
                return;
            
            _animator?.SetBool(IsAttackHash, _unitData.Enemy != null && Data.Enemy.HealthUnit.CurrentHealth > 0);
        }

        protected virtual bool CanEndAttack()
        {
            return false;
        }

        private bool TryFindTarget()
        {
            if (!TryConfirmTarget(out var targets))
            {
                // Only IsDetected is cleared; Enemy keeps its previous value.
                _unitData.IsDetected = false;
                return false;
            }
            
            // SensorTarget picks one candidate, which becomes both Enemy and the Target transform.
            _unitData.Enemy = _unitData.SensorTarget.GetTarget(targets);
            _unitData.Target = _unitData.Enemy.Transform;
            _unitData.IsDetected = true;

            // _isAttack is already true here, so this switches the attack animation on.
            _animator?.SetBool(IsAttackHash, _isAttack);
            
            return true;
        }
        

        private bool TryConfirmTarget(out List<ITargetData> targets) => TryGetPossibleTargets(out targets);

        public override bool TryGetPossibleTargets(out List<ITargetData> targets) => base.TryGetPossibleTargets(out targets);

        private IEnumerator ShotCoroutine(float timeFlightBullet, GameObject bullet, UnitData unitData, ITargetData enemyData)
        {
            // A pooled projectile is reused and reset at the spawn point. Without one, a new copy
            // of the bullet prefab is created.
            if (_playerAttackData.PoolProjectiles.TryGet(out var projectile, SpawnType.SecondTime))
            {
                projectile.transform.position = unitData.SpawnPointProjectile.position;
                projectile.Restart(unitData.SpawnPointProjectile.rotation);

                IProjectile projectileComponent = projectile.GetComponent(typeof(IProjectile)) as IProjectile;
                projectileComponent.Init(unitData, enemyData, timeFlightBullet,
                    projectileComponent.Speed, projectileComponent.ParentForBullets);

                yield break;
            }

            Instantiate(bullet, unitData.SpawnPointProjectile.position, unitData.SpawnPointProjectile.rotation);
        }
    }
}
