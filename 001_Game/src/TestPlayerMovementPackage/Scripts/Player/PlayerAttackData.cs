using Game.Scripts.Clone;
using Game.Scripts.Clone.AI;

namespace TestPlayerMovementPackage.Scripts.Player
{
    /// <summary>
    /// Unit data and animator access handed to attack logic.
    /// </summary>
    public class PlayerAttackData
    {
        public UnitData PlayerData;
        public IAnimatorHolder AnimatorHolder;
    }
}
