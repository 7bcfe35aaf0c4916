using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Damages every alive unit on the player and enemy sides whatever the damage info says.
    /// </summary>
    public class AllDamageByIllnessZoneRule : DamageRule
    {
        private IllnessZoneData _data;
        public AllDamageByIllnessZoneRule(IllnessZoneData data)
        {
            _data = data;
        }
        
        public override void Damage(DamageInfo damageInfo)
        {
            Proceed();
        }

        /// <summary>
        /// Deals the zone's damage once to every alive unit.
        /// </summary>
        public void Proceed()
        {
            DamageAllByIllnessZone();
        }

        private void DamageAllByIllnessZone()
        {
            // The list is taken before damaging, so kills during damage do not change it.
            foreach (var unit in GetAliveUnits())
            {
                DamageByIllnessZone(unit, _data.Damage);
            }
        }
        
        /// <summary>
        /// The blow comes from no unit, so a kill counts for no side; the unit's own death raises
        /// the kill and death events.
        /// </summary>
        private static void DamageByIllnessZone(Unit to, float damage)
        {
            to.Data.Health.Damage(null, damage, out _);
        }
    }
}
