using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllKillByCannonRule : DamageRule
    {
        public override void Damage(DamageInfo damageInfo)
        {
            KillAllUnitsOnArenaByCannon(damageInfo.From);
        }
        
        /// <summary>
        /// Player and hell sources hit enemies and enemy sources hit player units; the hell-side
        /// list is fetched but not targeted.
        /// </summary>
        private void KillAllUnitsOnArenaByCannon(CloneSide from)
        {
            ToArenaEventsService.Instance.AddRuleAction("cannon");
            var playerUnits = Clones.GetAliveUnits(CloneSide.Player);
            var hellUnits = Clones.GetAliveUnits(CloneSide.Hell);
            var enemyUnits = Clones.GetAliveUnits(CloneSide.Enemy);
            
            switch (from)
            {
                case CloneSide.Player:
                case CloneSide.Hell:
                    foreach (var unit in enemyUnits)
                    {
                        DamageByCannon(from, unit, _data.Damage.Value, _damageEffectData);
                    }
                    break;
                case CloneSide.Enemy:
                    foreach (var unit in playerUnits)
                    {
                        DamageByCannon(from, unit, _data.Damage.Value, _damageEffectData);
                    }
                    break;
            }
        }

        private void DamageByCannon(CloneSide fromSide, ITargetData to, float damage, CustomEffectData effectData)
        {
            var data = Clones.GetData(fromSide);

            switch (to.Side)
            {
                case CloneSide.Enemy when to.TryGetController(out var controller):
                    var isPlayer = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
                    controller.Damage(damage * data.GetValue(Stat.TowerEffects, Stat.GlobalBonusDamageMultiplier), isPlayer);
                    break;
                // Enemy models get an explosion buff rather than direct damage, so the death
                // happens later.
                case CloneSide.Enemy when to.TryGetModel(out var unit):
                    unit.ConcatBuff("explosion", new CannonBuff(new Buff.Data.CustomData(), _data,
                        unit.CenterPosition, _effectData));
                    // Always passes false, as the kill is decided later by the buff.
                    KillByCannon(false, fromSide, unit.AdapterData);
                    break;
                case CloneSide.Player when to.TryGetController(out var clone):
                    clone.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetPlayer()));
                    break;
                case CloneSide.Player when to.TryGetModel(out var unit1):
                    unit1.Player.TryConcatBuffToClone(unit1, "cloneexplosion", new CloneCannonBuff(new Buff.Data.CustomData(), _data,
                        unit1.CenterPosition, _effectData), Clones.GetHell());
                    KillByCannon(false, fromSide, unit1.AdapterData);
                    break;
                case CloneSide.Hell when to.TryGetController(out var clone1):
                    clone1.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetHell()));
                    break;
                case CloneSide.Hell when to.TryGetModel(out var unit2):
                    unit2.Player.TryConcatBuffToClone(unit2, "cloneexplosion", new CloneCannonBuff(new Buff.Data.CustomData(), _data,
                        unit2.CenterPosition, _effectData), Clones.GetHell());
                    KillByCannon(false, fromSide, unit2.AdapterData);
                    break;
            }
        }
        
        /// <summary>
        /// Stats and the death action run only for player or hell sources, whether or not the unit
        /// died; the kill flag is unused.
        /// </summary>
        private void KillByCannon(bool wasKill, CloneSide fromSide, ITargetData to)
        {
            var targetPosition = to.TargetPosition;

            var isPlayer = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
            if (isPlayer == false)
            {
                return;
            }
            
            if (to.Side == CloneSide.Enemy)
            {
                var stats = ServiceLocator.Instance.Get<StatsController>();
                stats["killsbycloneandkickback2"].AddCurrent(1);
            }
            ActionService.Instance.OnDeath?.Act(isPlayer, targetPosition);
        }
    }
}
