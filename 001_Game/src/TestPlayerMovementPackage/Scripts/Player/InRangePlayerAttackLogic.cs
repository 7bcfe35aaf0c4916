using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class InRangePlayerAttackLogic : PlayerAttackLogic
    {
        /// <summary>
        /// Unlike the cone variant, the unit may rotate while idle.
        /// </summary>
        public override bool CanRotateUnitInIdle => true;
        
        protected override bool CanStartAttack()
        {
            return !_isFreeze && Data.Enemy == null && !_isAttack &&
                   Physics.OverlapSphere(Data.Local.position, Data.RadiusAttack, 1 << 3).Length > 0;
        }
    }
}
