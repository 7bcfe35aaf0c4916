/*
 * Player attack logic that starts an attack only when a collider on layer 3 is within the current
 * weapon's attack radius, and looks for targets only inside the weapon's cone.
 */
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public class ConePlayerAttackLogic : PlayerAttackLogic
    {
        /// <summary>
        /// False makes the inherited target search pass true, so it keeps to the cone.
        /// </summary>
        public override bool CanRotateUnitInIdle => false;
        
        public ConePlayerAttackLogic(IGetUnlocked getUnlocked, PlayerAttackData playerAttackData)
            : base(getUnlocked, playerAttackData)
        {
        }
        
        protected override bool CanStartAttack()
        {
            // Mask 1 << 3 counts only colliders on layer 3; one within the weapon's AttackRadius is
            // enough to start.
            return IsUnlocked && Data.EnemyData.Enemy == null && !_isAttack &&
                   Physics.OverlapSphere(Data.PositionHolder.GetPosition(), Data.WeaponsHolder.CurrentWeapon.AttackRadius, 1 << 3).Length > 0;
        }

        /// <summary>
        /// Same condition as the base class: the attack ends once the enemy is gone.
        /// </summary>
        protected override bool CanEndAttack()
        {
            return IsUnlocked && Data.EnemyData.Enemy == null && _isAttack;
        }
    }
}
