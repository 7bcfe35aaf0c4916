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
            _armorParent = armorParent;
            _animEvents = animEvents;
            _weaponsHolder = new WeaponsHolder();
            _triggerAnimatorHolder = armorParent.GetComponentInParent<TriggerAnimatorHolder>();
        }

        /// <summary>
        /// Takes off what the unit wore, then puts on the armour and the weapons, held in the
        /// armour's hands.
        /// </summary>
        public virtual void SetEquipment(Armor armor, List<Weapon> weapons, CloneTargetType cloneTargetType)
        {
            ClearOldEquipment();
            SetArmor(armor);
            _weaponsHolder.AddWeapons(weapons, _currentArmor.transform, cloneTargetType);
        }

        /// <summary>
        /// The armour's look is a copy of it under the armour parent.
        /// </summary>
        protected virtual void SetArmor(Armor armor)
        {
            _currentArmor = Object.Instantiate(armor, _armorParent);
        }

        private void ClearOldEquipment()
        {
            if (_currentArmor != null)
                Object.Destroy(_currentArmor.gameObject);

            _weaponsHolder.Clear();
        }

        /// <summary>
        /// Takes off the equipment when the unit goes away.
        /// </summary>
        public void Clear()
        {
            ClearOldEquipment();
        }

        /// <summary>
        /// The unit's animator, above its armour; callers must handle a unit without one.
        /// </summary>
        public Animator GetAnimator()=> _armorParent.GetComponentInParent<Animator>();

        public void SetTrigger(string name)
        {
            _triggerAnimatorHolder.SetTrigger(name);
        }

        /// <summary>
        /// Always false, so robot-armour branches never run for this class.
        /// </summary>
        public bool IsRobotArmor()=> false;
    }
}
