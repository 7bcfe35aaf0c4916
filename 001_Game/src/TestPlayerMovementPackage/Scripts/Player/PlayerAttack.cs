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
        /// The attack logic may attack only while the player is not frozen.
        /// </summary>
        public bool GetIsUnlocked => !_isFreeze;
        public AbstractAttackLogic Logic => _logic;

        /// <summary>
        /// The weapon data is applied before the factory gets _playerAttackData. The event
        /// subscription is removed in OnDestroy.
        /// </summary>
        public void Init(UnitData data, IAnimatorHolder animatorHolder)
        {
            data.WeaponsHolder.OnCurrentWeaponChanged += OnWeaponChanged;
            
            var weapon = data.WeaponsHolder.CurrentWeapon;

            _playerAttackData = new PlayerAttackData { PlayerData = data, AnimatorHolder = animatorHolder };
            _playerAttackData.CurrentWeaponType = weapon.WeaponType;
            
            _logic = CloneFactory.CreatePlayerAttackLogic(weapon, this, _playerAttackData);
        }

        /// <summary>
        /// Only the weapon settings are replaced; the logic is not rebuilt.
        /// </summary>
        private void OnWeaponChanged(Weapon weapon)
        {
            _playerAttackData.CurrentWeaponType = weapon.WeaponType;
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
            _playerAttackData.PlayerData.WeaponsHolder.OnCurrentWeaponChanged -= OnWeaponChanged;
        }
    }
}
