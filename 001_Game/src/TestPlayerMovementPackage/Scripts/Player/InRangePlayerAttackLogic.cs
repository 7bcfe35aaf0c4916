/*
 * Player attack logic that starts an attack when a layer-3 collider lies within the weapon's
 * attack radius; since it can turn while idle, its target search has no cone limit.
 */
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class InRangePlayerAttackLogic : PlayerAttackLogic
    {
        /// <summary>
        /// True makes the inherited search pass false for the cone flag.
        /// </summary>
        public override bool CanRotateUnitInIdle => true;
        
        public InRangePlayerAttackLogic(IGetUnlocked getUnlocked, PlayerAttackData playerAttackData)
            : base(getUnlocked, playerAttackData)
        {
        }
        
        protected override bool CanStartAttack()
        {
            return IsUnlocked && Data.EnemyData.Enemy == null && !_isAttack &&
                   Physics.OverlapSphere(Data.PositionHolder.GetPosition(), Data.WeaponsHolder.CurrentWeapon.AttackRadius, 1 << 3).Length > 0;
        }
    }
}
