using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class PlayerAttack : MonoBehaviour, IGetUnlocked, IGetCurrentAttackLogic
    {
        private PlayerAttackData _playerAttackData;

        private bool _isFreeze;
        
        private AbstractAttackLogic _logic;
        /// <summary>
        /// _logic is set only in Init, so reading this before Init throws.
        /// </summary>
        public bool GetIsUnlocked => _logic.GetIsUnlocked;
        public AbstractAttackLogic Logic => _logic;

        /// <summary>
        /// The weapon data is applied before the builder gets _playerAttackData. The event
        /// subscription is removed in OnDestroy.
        /// </summary>
        public void Init(UnitData data, IAnimatorHolder animatorHolder)
        {
            WeaponManager.OnWeaponChanged += OnWeaponChanged;
            
            var weapon = WeaponManager.Instance.CurrentWeapon;

            _playerAttackData.Init(data);
            _playerAttackData.SetNewData(weapon.Projectile, weapon.SpawnPointProjectile, 
                weapon.ParentProjectile, weapon.AttackSpeed);
            
            var builder = new AttackLogicBuilder();
            _logic = builder.Init(this, data, _playerAttackData, animatorHolder).Build();
        }

        /// <summary>
        /// Only the projectile settings are replaced; the logic is not rebuilt.
        /// </summary>
        private void OnWeaponChanged(Weapon weapon)
        {
            _playerAttackData.SetNewProjectile(weapon.Projectile, weapon.SpawnPointProjectile,
                weapon.ParentProjectile, weapon.AttackSpeed);
        }

        private void Update()
        {
            _logic.DoUpdate(Time.deltaTime);
        }

        public void Freeze()
        {
            _isFreeze = true;
        }

        public void Unfreeze()
        {
            _isFreeze = false;
        }

        /// <summary>
        /// Ends any running attack; the logic returns early when none is running.
        /// </summary>
        public void Restart()
        {
            _logic.EndAttack();
        }
        
        /// <summary>
        /// These calls pass straight through to whichever logic Init built.
        /// </summary>
        public void AttackAnim()
        {
            _logic.AttackAnim();
        }

        public void EndAttackAnim()
        {
            _logic.EndAttackAnim();
        }

        private void OnDestroy()
        {
            WeaponManager.OnWeaponChanged -= OnWeaponChanged;
        }
    }
}
