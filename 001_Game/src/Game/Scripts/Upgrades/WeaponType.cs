/*
 * Lists two weapon kinds, Attack and Mining, with fixed numeric values.
 */
namespace Game.Scripts.Upgrades
{
    public enum WeaponType
    {
        Attack = 0,
        Mining = 1
    }
}
