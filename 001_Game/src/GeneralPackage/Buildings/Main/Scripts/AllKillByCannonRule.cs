using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllKillByCannonRule : DamageRule
    {
        public override void Damage(DamageInfo damageInfo)
        {
            KillAllUnitsOnArenaByCannon(damageInfo.FromSide);
        }
        
        /// <summary>
        /// Player and hell sources hit every enemy side and enemy sources hit the player's clones,
        /// not the player; hell units are never targeted.
        /// </summary>
        private void KillAllUnitsOnArenaByCannon(CloneSide from)
        {
            var isPlayer = IsPlayerSide(from);
            
            // The list is taken before the kills, so deaths do not change it while it is walked.
            foreach (var unit in GetAliveUnits())
            {
                var side = unit.Data.CloneSide;
                var isTarget = isPlayer
                    ? IsPlayerSide(side) == false && side != CloneSide.None
                    : side == CloneSide.Player && unit is Player == false;

                if (isTarget)
                    {
                    KillByCannon(unit);
                    }
            }
        }
        
        /// <summary>
        /// The shot comes from no unit, so a kill counts for no side; the unit's own death raises
        /// the kill and death events.
        /// </summary>
        private void KillByCannon(Unit to)
        {
            to.Data.Health.Damage(null, to.Data.Health.CurrentHp, out _);
            }
            
        private static bool IsPlayerSide(CloneSide side) => side == CloneSide.Player || side == CloneSide.Hell;
        }
    }
