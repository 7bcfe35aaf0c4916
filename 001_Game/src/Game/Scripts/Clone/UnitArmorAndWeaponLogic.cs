using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;
using Game.Scripts.Upgrades.Enemy;

namespace Game.Scripts.Clone
{
    public class UnitArmorAndWeaponLogic : ArmorAndWeaponLogic
    {
        private UnitData _data;

        public void SetData(UnitData data)
        {
            _data = data;
        }

        private double GetKillReward()
        {
            // The cast yields null when the view is not an EnemyBase, and the Reward access would
            // then throw.
            var customEnemy = _data.EnemyView as EnemyBase;

            return customEnemy.EnemyData.Reward;
        }

        protected override void SetArmor(Armor armor)
        {
            base.SetArmor(armor);

            // Max health is the armour's max HP plus the armour parent's child count minus one,
            // e.g. 10 HP with 3 children gives 12.
            var health = _currentArmor.MaxHp + _armorParent.childCount - 1;
            var maxHp = GetTotalBaseMaxHp(health);
            
            // This subscribes on every SetArmor call, so repeated armour changes add repeated
            // OnDie handlers.
            _data.UnitHealth.OnDie += TryUpdateBalance;

            _data.UpdateHealth(maxHp);
        }

        private float GetTotalBaseMaxHp(float baseMaxHp)
        {
            return baseMaxHp;
        }
    }
}
