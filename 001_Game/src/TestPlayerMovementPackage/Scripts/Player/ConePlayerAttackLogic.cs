using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class ConePlayerAttackLogic : PlayerAttackLogic
    {
        public override bool CanRotateUnitInIdle => false;
        
        protected override bool CanStartAttack()
        {
            // Mask 1 << 3 counts only colliders on layer 3; one within RadiusAttack is enough to
            // start.
            return !_isFreeze && Data.Enemy == null && !_isAttack &&
                   Physics.OverlapSphere(Data.Local.position, Data.RadiusAttack, 1 << 3).Length > 0;
        }

        protected override bool CanEndAttack()
        {
            // Ends only while attacking, unfrozen and with no enemy held.
            return !_isFreeze && Data.Enemy == null && _isAttack;
        }
    }
}
