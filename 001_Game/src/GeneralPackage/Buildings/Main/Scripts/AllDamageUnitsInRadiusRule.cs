using System.Collections.Generic;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Common.Pool;
using UnityEngine;
using HellDamage = Game.Scripts.Clone.HellDamage;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllDamageUnitsInRadiusRule : DamageRule
    {
        private DamageInRadiusData _data;

        public AllDamageUnitsInRadiusRule(DamageInRadiusData data)
        {
            _data = data;
        }

        /// <summary>
        /// The blast centre is the damage effect's position, not the position in the damage info.
        /// </summary>
        public override void Damage(DamageInfo damageInfo)
        {
            DamageAllByDeathZone(_data.DamageEffect.transform.position);
        }

        /// <summary>
        /// Records the rule action, then finds targets on two sides and damages them.
        /// </summary>
        private void DamageAllByDeathZone(Vector3 center)
        {
            ToArenaEventsService.Instance.AddRuleAction("deathzone");
            var hellUnits = Clones.GetAliveUnits(CloneSide.Player);
            var enemyUnits = Clones.GetAliveUnits(CloneSide.Enemy);
            var hellUnitsInRadius = new List<ITargetData>();
            var enemyUnitsInRadius = new List<ITargetData>();

            // Squared distances avoid a root; with range 3, units less than 3 away (under 9
            // squared) are hit and units at exactly 3 are not.
            foreach (var unit in hellUnits)
            {
                if ((unit.TargetPosition - center).sqrMagnitude < _data.Range.Value * _data.Range.Value)
                {
                    hellUnitsInRadius.Add(unit);
                }
            }
            
            foreach (var enemy in enemyUnits)
            {
                if ((enemy.TargetPosition - center).sqrMagnitude < _data.Range.Value * _data.Range.Value)
                {
                    enemyUnitsInRadius.Add(enemy);
                }
            }

            // Targets are collected before damaging, so kills during damage do not change the
            // lists being walked.
            foreach (var unit in hellUnitsInRadius)
            {
                DamageInRadius(CloneSide.Hell, unit, _data.Damage.Value, _damageEffectData);
            }
            
            foreach (var enemy in enemyUnitsInRadius)
            {
                DamageInRadius(CloneSide.Enemy, enemy, _data.Damage.Value, _damageEffectData);
            }
        }
        
        private void DamageInRadius(CloneSide fromSide, ITargetData to, float damage, CustomEffectData effectData)
        {
            var data = Clones.GetData(fromSide);
            
            switch (to.Side)
            {
                case CloneSide.Enemy when to.TryGetController(out var controller):
                    var isPlayer = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
                    controller.Damage(damage * data.GetValue(Stat.TowerEffects, Stat.GlobalBonusDamageMultiplier), isPlayer);
                    break;
                case CloneSide.Enemy when to.TryGetModel(out var unit):
                    // Unlike the sickness rule, this enemy damage call does not pass the hell
                    // damage flag.
                    var wasKill = unit.Damage(damage * data.GetValue(Stat.TowerEffects, Stat.GlobalBonusDamageMultiplier));
                    PoolController.Instance.CreateEffectByPosition(unit.CenterPosition, effectData);
                    var isPlayer1 = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
                    KillInRadius(wasKill, fromSide, unit.AdapterData, isPlayer1);
                    break;
                case CloneSide.Player when to.TryGetController(out var clone):
                    clone.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetPlayer()));
                    break;
                case CloneSide.Player when to.TryGetModel(out var unit1):
                    var cloneDamage = new HellDamage(damage, Clones.GetHell(), Clones.GetPlayer());
                    var wasKill1 = unit1.Player.TryDamageCloneWithBuffs(unit1, cloneDamage, out _);
                    KillInRadius(wasKill1, fromSide, unit1.AdapterData, false);
                    break;
                case CloneSide.Hell when to.TryGetController(out var clone1):
                    clone1.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetHell()));
                    break;
                case CloneSide.Hell when to.TryGetModel(out var unit2):
                    var cloneDamage1 = new HellDamage(damage, Clones.GetHell(), Clones.GetHell());
                    var wasKill2 = unit2.Player.TryDamageCloneWithBuffs(unit2, cloneDamage1, out _);
                    KillInRadius(wasKill2, fromSide, unit2.AdapterData, false);
                    break;
            }
        }
        
        private void KillInRadius(bool wasKill, CloneSide fromSide, ITargetData to, bool isPlayer)
        {
            var targetPosition = to.TargetPosition;
            
            if (wasKill == false)
            {
                return;
            }
            
            // Kill stats here use their own counter names, separate from the sickness rule.
            if (to.Side == CloneSide.Enemy)
            {
                var stats = ServiceLocator.Instance.Get<StatsController>();
                stats["killmonsterscloneands4"].AddCurrent(fromSide == CloneSide.Player || fromSide == CloneSide.Hell);
                stats["monsterskilledcloneands4"].AddCurrent(fromSide != CloneSide.Player && fromSide != CloneSide.Hell);
                stats["recordkillsbyclones4s"].TryRecord(1);
            }
            ActionService.Instance.OnDeath?.Act(isPlayer, targetPosition);
            (Clones.GetAliveUnits(to.Side.Other(), to).GetClosest(targetPosition)?.TargetPosition)
                .TryExecute(v => ActionService.Instance.OnDeathRevenge?.Act(isPlayer, v));
        }
    }
}
