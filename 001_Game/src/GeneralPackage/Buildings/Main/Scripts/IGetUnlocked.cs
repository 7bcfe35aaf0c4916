/*
 * Exposes a read-only flag telling whether the implementer is unlocked.
 */
namespace GeneralPackage.Buildings.Main.Scripts
{
    public interface IGetUnlocked
    {
        bool GetIsUnlocked { get; }
    }
}
