using System.Linq;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using GeneralPackage.Buildings.Main.Scripts;

namespace Game.Scripts.Clone
{
    public class UnitArmorAndWeaponLogic : ArmorAndWeaponLogic
    {
        private UnitData _data;

        public void SetData(UnitData data)
        {
            _data = data;
            _weaponsHolder.SetData(data);
            data.SetWeaponsHolder(_weaponsHolder);
        }

        private double GetKillReward()
        {
            return _data.KillReward.GiveItems.Sum(item => item.Count);
        }

        protected override void SetArmor(Armor armor)
        {
            base.SetArmor(armor);

            // Max health is the armour's max HP plus the armour parent's child count minus one,
            // e.g. 10 HP with 3 children gives 12.
            var baseMaxHp = _currentArmor.MaxHp + _armorParent.childCount - 1;
            var maxHp = GetTotalBaseMaxHp(baseMaxHp);
            
            // Dropped first, so a change of armour leaves one OnDie handler and one reward.
            _data.Health.OnDie -= TryUpdateBalance;
            _data.Health.OnDie += TryUpdateBalance;

            _data.Health.SetBaseMaxHp(maxHp);
        }

        /// <summary>
        /// The killer's side is paid this unit's kill reward; a blow from no unit pays no one.
        /// </summary>
        private void TryUpdateBalance(ITargetData from)
        {
            if (from is UnitData killer)
            {
                DamageManager.TryGiveReward(killer.CloneSide, _data.KillReward);
            }
        }

        private float GetTotalBaseMaxHp(float baseMaxHp)
        {
            return baseMaxHp;
        }
    }
}
