using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;
using Game.Scripts.Upgrades;

namespace TestPlayerMovementPackage.Scripts.Player
{
    /// <summary>
    /// Unit data and animator access handed to attack logic.
    /// </summary>
    public class PlayerAttackData
    {
        public UnitData PlayerData;
        public IAnimatorHolder AnimatorHolder;
        /// <summary>
        /// Type of the weapon the player attacks with; the weapons holder shows the held weapon of
        /// this type.
        /// </summary>
        public WeaponType CurrentWeaponType;
    }
}
