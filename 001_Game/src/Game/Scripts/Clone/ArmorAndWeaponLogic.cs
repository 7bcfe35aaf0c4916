using System.Collections.Generic;
using UnityEngine;
using Game.Scripts.Upgrades;

namespace Game.Scripts.Clone
{
    public class ArmorAndWeaponLogic : IAnimatorHolder
    {
        /// <summary>
        /// Protected so subclasses overriding SetArmor and SetEquipment can read and replace the
        /// current armour and weapons.
        /// </summary>
        protected   Armor                _currentArmor;
        protected   Transform            _armorParent;
        private     IUnitAnimEvents      _animEvents;
        protected   WeaponsHolder        _weaponsHolder;
        private     TriggerAnimatorHolder _triggerAnimatorHolder;

        public void Init(Transform armorParent, IUnitAnimEvents animEvents)
        {
        }

        public virtual void SetEquipment(Armor armor, List<Weapon> weapons, CloneTargetType cloneTargetType)
        {
        }

        protected virtual void SetArmor(Armor armor)
        {
        }

        private void ClearOldEquipment()
        {
        }

        /// <summary>
        /// Takes off the equipment when the unit goes away.
        /// </summary>
        public void Clear()
        {
            ClearOldEquipment();
        }

        /// <summary>
        /// Returns null, so IAnimatorHolder callers must handle a missing animator.
        /// </summary>
        public Animator GetAnimator()=> null;

        public void SetTrigger(string name)
        {

        }

        /// <summary>
        /// Always false, so robot-armour branches never run for this class.
        /// </summary>
        public bool IsRobotArmor()=> false;
    }
}
