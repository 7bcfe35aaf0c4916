/*
 * Keeps a unit's weapon list, makes a hidden copy of each weapon under a point, and switches which
 * single weapon is active, pushing that weapon's damage into the unit's data. AddWeapons must run
 * before showing or hiding, since it stores the list. SetData is optional; without it only the
 * visuals change. Show picks among the copies and TryAutoShowForPlayer among the source weapons.
 * Both skip weapons lying on the ground and notify listeners when the weapon changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts;
using TestPlayerMovementPackage.Scripts.Player;
using UnityEngine;

namespace Game.Scripts.Clone
{
    public class WeaponsHolder
    {
        /// <summary>
        /// The one active weapon, either a copy or a source weapon; switching hides the previous
        /// one.
        /// </summary>
        private Weapon _currentWeapon;
        /// <summary>
        /// The source weapons passed to AddWeapons, kept as the same list reference.
        /// </summary>
        private List<Weapon> _weapons;
        /// <summary>
        /// The copies of the weapons the unit carries, the ones shown.
        /// </summary>
        private readonly List<Weapon> _weaponViews = new List<Weapon>();
        private UnitData _data;

        public Action<Weapon> OnCurrentWeaponChanged;

        public Weapon CurrentWeapon => _currentWeapon;
        public bool HasCurrentWeapon => _currentWeapon != null;
        /// <summary>
        /// The renderers of the held weapon's model.
        /// </summary>
        public Renderer[] ModelRenderers => _currentWeapon.GetComponentsInChildren<Renderer>();

        public void SetData(UnitData data)
        {
            _data = data;
        }

        /// <summary>
        /// Each weapon gets a copy under the point, and then the clone type's default weapon is
        /// shown.
        /// </summary>
        public void AddWeapons(List<Weapon> weapons, Transform point, CloneTargetType cloneTargetType)
        {
            _weapons = weapons;

            weapons.ForEach(weapon => AddWeapon(weapon, point));

            ShowDefaultWeapon(cloneTargetType);
        }

        private void ShowDefaultWeapon(CloneTargetType cloneTargetType)
        {
            // A Kahli clone starts with no weapon shown.
            if (cloneTargetType == CloneTargetType.Kahli)
            {
                return;
            }
            
            // The clone type's weapon: also for a holder without a unit, as a capsule's.
            Show(cloneTargetType == CloneTargetType.MiningObject ? WeaponType.Mining : WeaponType.Attack);
        }

        private void AddWeapon(Weapon weapon, Transform point)
        {
            // Uses the first weapon in the list with the same type, so two weapons of one type
            // both register their copies with the first.
            var sourceWeapon = _weapons.Find(a => a.WeaponType == weapon.WeaponType);
            var weaponObject = UnityEngine.Object.Instantiate(weapon, point);

            // The copy takes the source's spray effect and moves that effect object under itself.
            weaponObject.SprayEffect = weapon.SprayEffect;
            weaponObject.SprayEffect.transform.parent = weaponObject.transform;
            // Copies start hidden; only a later Show activates one.
            weaponObject.gameObject.SetActive(false);

            sourceWeapon.TryAddWeaponView(weaponObject);
            _weaponViews.Add(weaponObject);
        }

        /// <summary>
        /// Picks the first source weapon, not a copy, of the player's current type that is not on
        /// the ground. Returning false leaves the current weapon as it is.
        /// </summary>
        public bool TryAutoShowForPlayer(PlayerAttackData data)
        {
            var type = data.CurrentWeaponType;
            var weapon = _weapons
                .Where(weapon => weapon.OnGround == false)
                .ToList()
                .Find(w => w.WeaponType == type);

            if (weapon == null)
            {
                return false;
            }

            // The previous weapon is hidden before the swap, so only one is ever active.
            if (_currentWeapon != null)
            {
                _currentWeapon.gameObject.SetActive(false);
            }

            _currentWeapon = weapon;

            _currentWeapon.gameObject.SetActive(true);

            OnCurrentWeaponChanged?.Invoke(_currentWeapon);
            UpdateDamage();

            return true;
        }

        /// <summary>
        /// Works like the player path but searches the copies. For example, Show(Mining) on a
        /// mining clone activates the first mining copy that is not on the ground.
        /// </summary>
        public bool Show(WeaponType type)
        {
            var weapon = _weaponViews
                .Where(weapon => weapon.OnGround == false)
                .ToList()
                .Find(w => w.WeaponType == type);

            if (weapon == null)
            {
                return false;
            }

            if (_currentWeapon != null)
            {
                _currentWeapon.gameObject.SetActive(false);
            }

            _currentWeapon = weapon;

            _currentWeapon.gameObject.SetActive(true);

            OnCurrentWeaponChanged?.Invoke(_currentWeapon);
            UpdateDamage();

            return true;
        }

        private void UpdateDamage()
        {
            // The unit hits with the damage of the weapon it holds.
            var totalBaseDamage = GetTotalBaseDamage(_currentWeapon.Damage);

            // A holder without a unit (a capsule's) only shows the weapon.
            _data?.SetBaseDamage(totalBaseDamage);
        }

        private float GetTotalBaseDamage(float baseDamage)
        {
            return baseDamage;
        }

        /// <summary>
        /// Hides the source weapons only; the copies keep their active state.
        /// </summary>
        public void HideAll()
        {
            _weapons.ForEach(weapon => weapon.gameObject.SetActive(false));
        }

        /// <summary>
        /// Works even before AddWeapons, because the null check skips an unset list. It clears each
        /// source weapon and drops the references to the copies and the current weapon.
        /// </summary>
        public void Clear()
        {
            _weapons?.ForEach(weapon => weapon.Clear());
            _weaponViews.Clear();

            _currentWeapon = null;
        }
    }
}
