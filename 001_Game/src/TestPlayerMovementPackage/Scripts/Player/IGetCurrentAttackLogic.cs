/*
 * Contract for anything exposing the attack logic currently in use.
 */
using TestPlayerMovementPackage.Scripts.Player;

namespace TestPlayerMovementPackage.Scripts.Player
{
    public interface IGetCurrentAttackLogic
    {
        AbstractAttackLogic Logic { get; }
    }
}
