using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Common.Pool;
using UnityEngine;
using HellDamage = Game.Scripts.Clone.HellDamage;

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
            DamageAllByIllnessZone();
        }

        private void DamageAllByIllnessZone()
        {
            // Units fetched from the player side are damaged as coming from the hell side.
            var hellUnits = Clones.GetAliveUnits(CloneSide.Player);
            var enemyUnits = Clones.GetAliveUnits(CloneSide.Enemy);

            foreach (var unit in hellUnits)
            {
                DamageByIllnessZone(CloneSide.Hell, unit, _data.Damage.Value, _damageEffectData);
            }
            
            foreach (var enemy in enemyUnits)
            {
                DamageByIllnessZone(CloneSide.Enemy, enemy, _data.Damage.Value, _damageEffectData);
            }
        }
        
        private static void DamageByIllnessZone(CloneSide fromSide, ITargetData to, float damage, CustomEffectData effectData)
        {
            var data = Clones.GetData(fromSide);

            switch (to.Side)
            {
                // For enemies, damage is scaled by the source side's tower effects and global
                // bonus multiplier; damage to clones is not scaled.
                case CloneSide.Enemy when to.TryGetController(out var controller):
                    var isPlayer = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
                    controller.Damage(damage * data.GetValue(Stat.TowerEffects, Stat.GlobalBonusDamageMultiplier), isPlayer);
                    break;
                case CloneSide.Enemy when to.TryGetModel(out var unit):
                    var wasKill = unit.Damage(damage * data.GetValue(Stat.TowerEffects, Stat.GlobalBonusDamageMultiplier), isHellDamage: true);
                    PoolController.Instance.CreateEffectByPosition(unit.CenterPosition, effectData);
                    var isPlayer1 = fromSide == CloneSide.Player || fromSide == CloneSide.Hell;
                    KillByDeathZone(wasKill, fromSide, unit.AdapterData, isPlayer1);
                    break;
                case CloneSide.Player when to.TryGetController(out var clone):
                    clone.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetPlayer()));
                    break;
                case CloneSide.Player when to.TryGetModel(out var unit1):
                    var cloneDamage = new HellDamage(damage, Clones.GetHell(), Clones.GetPlayer());
                    var wasKill1 = unit1.Player.TryDamageCloneWithBuffs(unit1, cloneDamage, out _);
                    // Kills of player and hell clones are always reported as not by the player.
                    KillByDeathZone(wasKill1, fromSide, unit1.AdapterData, false);
                    break;
                case CloneSide.Hell when to.TryGetController(out var clone1):
                    clone1.Damage(new HellDamage(damage, Clones.GetHell(), Clones.GetHell()));
                    break;
                case CloneSide.Hell when to.TryGetModel(out var unit2):
                    var cloneDamage1 = new HellDamage(damage, Clones.GetHell(), Clones.GetHell());
                    var wasKill2 = unit2.Player.TryDamageCloneWithBuffs(unit2, cloneDamage1, out _);
                    KillByDeathZone(wasKill2, fromSide, unit2.AdapterData, false);
                    break;
            }
        }
        
        /// <summary>
        /// The position is read before the kill check and used for death and revenge actions.
        /// </summary>
        private static void KillByDeathZone(bool wasKill, CloneSide fromSide, ITargetData to, bool isPlayer)
        {
            var targetPosition = to.TargetPosition;
            
            if (wasKill == false)
            {
                return;
            }
            
            // Only enemy deaths update kill stats; the two counters split kills by whether the
            // source is player or hell.
            if (to.Side == CloneSide.Enemy)
            {
                var stats = ServiceLocator.Instance.Get<StatsController>();
                stats["killmonsterscloneands2"].AddCurrent(fromSide == CloneSide.Player || fromSide == CloneSide.Hell);
                stats["monsterskilledcloneands2"].AddCurrent(fromSide != CloneSide.Player && fromSide != CloneSide.Hell);
                stats["recordkillsbyclones2s"].TryRecord(1);
            }
            // Revenge aims at the nearest alive unit on the opposite side, and is skipped when no
            // such unit exists.
            ActionService.Instance.OnDeath?.Act(isPlayer, targetPosition);
            (Clones.GetAliveUnits(to.Side.Other(), to).GetClosest(targetPosition)?.TargetPosition)
                .TryExecute(v => ActionService.Instance.OnDeathRevenge?.Act(isPlayer, v));
        }
    }
}
