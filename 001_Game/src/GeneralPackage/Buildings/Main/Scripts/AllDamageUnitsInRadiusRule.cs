using System.Collections.Generic;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllDamageUnitsInRadiusRule : DamageRule
    {
        private DamageInRadiusData _data;
        private Vector3 _center;

        public AllDamageUnitsInRadiusRule(DamageInRadiusData data, Vector3 center)
        {
            _data = data;
            _center = center;
        }

        /// <summary>
        /// The blast centre is the point given at construction, not the position in the damage
        /// info.
        /// </summary>
        public override void Damage(DamageInfo damageInfo)
        {
            Proceed();
        }

        /// <summary>
        /// Damages every alive unit within the data's radius of the centre, on every side.
        /// </summary>
        public void Proceed()
        {
            DamageAllByDeathZone(_center);
        }

        /// <summary>
        /// Finds targets on all sides, then damages them.
        /// </summary>
        private void DamageAllByDeathZone(Vector3 center)
        {
            var unitsInRadius = new List<Unit>();

            // Squared distances avoid a root; with range 3, units less than 3 away (under 9
            // squared) are hit and units at exactly 3 are not.
            foreach (var unit in GetAliveUnits())
            {
                if ((unit.transform.position - center).sqrMagnitude < _data.Radius * _data.Radius)
                {
                    unitsInRadius.Add(unit);
                }
            }

            // Targets are collected before damaging, so kills during damage do not change the
            // lists being walked.
            foreach (var unit in unitsInRadius)
            {
                DamageInRadius(unit, _data.Damage);
            }
        }
        
        /// <summary>
        /// The blow comes from no unit, so a kill counts for no side; the unit's own death raises
        /// the kill and death events.
        /// </summary>
        private void DamageInRadius(Unit to, float damage)
        {
            to.Data.Health.Damage(null, damage, out _);
        }
    }
}
