using System.Collections.Generic;
using System.Linq;
using Game.Scripts.ArenaEvent;
using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using GeneralPackage.Scripts.Common.Extensions;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class AllKillUnitsInRadiusRule : DamageRule
    {
        public override void Damage(DamageInfo damageInfo)
        {
            // Kills use a fixed radius of 5 and spare the side opposite the source, so the
            // source's own side is hit too.
            KillAllUnitsInRadius(damageInfo.AdapterData, damageInfo.From.Other(), damageInfo.Position, 5);
        }

        private void KillAllUnitsInRadius(ITargetData from, CloneSide except, UnityEngine.Vector3 center,
            float radius)
        {
            foreach (var cloneSide in new List<CloneSide>
                         { CloneSide.Enemy, CloneSide.Player, CloneSide.Hell }.Where(side => side != except))
            {
                foreach (var targetData in Game.Scripts.Clone.Clones.GetAliveUnits(cloneSide))
                {
                    // Uses a squared distance against 25, so units at exactly 5 survive.
                    var kill = targetData.TargetPosition.DistanceSqrt(center) < radius * radius;

                    if (kill == false)
                    {
                        continue;
                    }

                    // The swamp effect moves after each kill, so with several kills it ends on the
                    // last one.
                    targetData.Kill(from);
                    IllnessUtils.TryMoveSwampEffect(center, targetData.TargetPosition);
                }
            }
        }
    }
}
