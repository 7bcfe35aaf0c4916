/*
 * A singleton that tracks which armor and weapons the player and each kind of clone have unlocked.
 * Each GeneralUnlockData field, set in the inspector, gets its own UnlockLogic, and the data's
 * current unlock index picks the gear the getters return. Init must run before any getter, because
 * the logic objects are built there. Init also wires every logic to raise OnUpgrade and raises it
 * once, so listeners read the starting gear. A buff set through SetBuffEquip overrides the
 * player's gear, and Clone-type clones follow it.
 */
using System;
using System.Collections.Generic;
using Game.Scripts.Clone;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;

namespace Game.Scripts.Upgrades
{
    public class UpgradeController : Singleton<UpgradeController>
    {
        [SerializeField] private GeneralUnlockData<Armor> _armorData;
        [SerializeField] private GeneralUnlockData<Weapon> _weaponData;
        [SerializeField] private GeneralUnlockData<Weapon> _miningWeaponData;
        [SerializeField] private GeneralUnlockData<Armor> _miningCloneArmorData;
        [SerializeField] private GeneralUnlockData<Weapon> _miningCloneWeaponData;
        [SerializeField] private GeneralUnlockData<Armor> _bigCloneArmorData;
        [SerializeField] private GeneralUnlockData<Weapon> _bigCloneWeaponData;

        /// <summary>
        /// Raised on each unlock change, once at the end of Init, and on each SetBuffEquip;
        /// listeners should read gear again through the getters.
        /// </summary>
        public Action OnUpgrade;

        private UnlockLogic<Armor> _armorUnlockLogic;
        private UnlockLogic<Weapon> _weaponUnlockLogic;
        private UnlockLogic<Weapon> _miningWeaponUnlockLogic;
        private UnlockLogic<Armor> _miningCloneArmorUnlockLogic;
        private UnlockLogic<Weapon> _miningCloneWeaponUnlockLogic;
        private UnlockLogic<Armor> _bigCloneArmorUnlockLogic;
        private UnlockLogic<Weapon> _bigCloneWeaponUnlockLogic;
        private Armor _buffArmor;
        private List<Weapon> _buffWeapons;

        public void Init()
        {
            // The logic objects exist only from this point on, so a getter called before Init
            // meets null fields.
            _armorUnlockLogic = new UnlockLogic<Armor>(_armorData);
            _weaponUnlockLogic = new UnlockLogic<Weapon>(_weaponData);
            _miningWeaponUnlockLogic = new UnlockLogic<Weapon>(_miningWeaponData);
            _miningCloneArmorUnlockLogic = new UnlockLogic<Armor>(_miningCloneArmorData);
            _miningCloneWeaponUnlockLogic = new UnlockLogic<Weapon>(_miningCloneWeaponData);
            _bigCloneArmorUnlockLogic = new UnlockLogic<Armor>(_bigCloneArmorData);
            _bigCloneWeaponUnlockLogic = new UnlockLogic<Weapon>(_bigCloneWeaponData);

            // Each unlock that moves on upgrades what listens.
            _armorUnlockLogic.Init(_armorData, NotifyOnUpgrade);
            _weaponUnlockLogic.Init(_weaponData, NotifyOnUpgrade);
            _miningWeaponUnlockLogic.Init(_miningWeaponData, NotifyOnUpgrade);
            _miningCloneArmorUnlockLogic.Init(_miningCloneArmorData, NotifyOnUpgrade);
            _miningCloneWeaponUnlockLogic.Init(_miningCloneWeaponData, NotifyOnUpgrade);
            _bigCloneArmorUnlockLogic.Init(_bigCloneArmorData, NotifyOnUpgrade);
            _bigCloneWeaponUnlockLogic.Init(_bigCloneWeaponData, NotifyOnUpgrade);

            NotifyOnUpgrade();
        }

        private void OnDestroy()
        {
            // The null checks cover a destroy that happens before Init ever ran.
            _armorUnlockLogic?.Clear();
            _weaponUnlockLogic?.Clear();
            _miningWeaponUnlockLogic?.Clear();
            _miningCloneArmorUnlockLogic?.Clear();
            _miningCloneWeaponUnlockLogic?.Clear();
            _bigCloneArmorUnlockLogic?.Clear();
            _bigCloneWeaponUnlockLogic?.Clear();
        }

        /// <summary>
        /// Returns the single armor at the track's current unlock index and ignores any buff,
        /// unlike GetCurrentArmor.
        /// </summary>
        public Armor GetPlayerArmor() =>
            _armorUnlockLogic.GetTargetByIndex(_armorData.CurrentUnlockIndex);

        /// <summary>
        /// A buff armor wins whenever one is set; passing null for it to SetBuffEquip falls back to
        /// the unlocked armor.
        /// </summary>
        public Armor GetCurrentArmor() =>
            _buffArmor != null ? _buffArmor : GetPlayerArmor();

        /// <summary>
        /// Clone-type clones share the player's current gear, buff included; MiningObject and BigClone
        /// clones use their own unlock tracks.
        /// </summary>
        public Armor GetCloneArmor(CloneTargetType cloneTargetType) 
            => cloneTargetType switch
            {
                CloneTargetType.MiningObject => _miningCloneArmorUnlockLogic.GetTargetByIndex(_miningCloneArmorData.CurrentUnlockIndex),
                CloneTargetType.Clone => GetCurrentArmor(),
                CloneTargetType.BigClone => _bigCloneArmorUnlockLogic.GetTargetByIndex(_bigCloneArmorData.CurrentUnlockIndex),
                _ => throw new ArgumentOutOfRangeException(nameof(cloneTargetType),
                    $"CloneTargetType {cloneTargetType} is not supported in GetCloneArmor.")
            };

        /// <summary>
        /// Gives the same result as GetCloneArmor with BigClone.
        /// </summary>
        public Armor GetBigCloneArmor() =>
            _bigCloneArmorUnlockLogic.GetTargetByIndex(_bigCloneArmorData.CurrentUnlockIndex);

        /// <summary>
        /// Weapons come as a list for the current index, so one unlock step can hold several
        /// weapons.
        /// </summary>
        public List<Weapon> GetPlayerWeapons() =>
            _weaponUnlockLogic.GetTargetsByIndex(_weaponData.CurrentUnlockIndex);

        /// <summary>
        /// A null or empty buff list counts as no buff. For example, SetBuffEquip(armor, new
        /// List&lt;Weapon&gt;()) overrides the armor only, and the unlocked weapons are still
        /// returned.
        /// </summary>
        public List<Weapon> GetCurrentWeapons() =>
            _buffWeapons != null && _buffWeapons.Count > 0 ? _buffWeapons : GetPlayerWeapons();

        /// <summary>
        /// Splits the same way as GetCloneArmor: Clone follows the current, possibly buffed,
        /// weapons, and any other unsupported enum value throws.
        /// </summary>
        public List<Weapon> GetCloneWeapons(CloneTargetType cloneTargetType) 
            => cloneTargetType switch
            {
                CloneTargetType.MiningObject => _miningCloneWeaponUnlockLogic.GetTargetsByIndex(_miningCloneWeaponData.CurrentUnlockIndex),
                CloneTargetType.Clone => GetCurrentWeapons(),
                CloneTargetType.BigClone => _bigCloneWeaponUnlockLogic.GetTargetsByIndex(_bigCloneWeaponData.CurrentUnlockIndex),
                _ => throw new ArgumentOutOfRangeException(nameof(cloneTargetType),
                    $"CloneTargetType {cloneTargetType} is not supported in GetCloneWeapons.")
            };

        public List<Weapon> GetBigCloneWeapons() => 
            _bigCloneWeaponUnlockLogic.GetTargetsByIndex(_bigCloneWeaponData.CurrentUnlockIndex);

        /// <summary>
        /// Both overrides are replaced together; pass null for either one to drop it. Listeners are
        /// told at once.
        /// </summary>
        public void SetBuffEquip(Armor armor, List<Weapon> weapons)
        {
            _buffArmor = armor;
            _buffWeapons = weapons;
            NotifyOnUpgrade();
        }

        private void NotifyOnUpgrade() => OnUpgrade?.Invoke();
    }
}
