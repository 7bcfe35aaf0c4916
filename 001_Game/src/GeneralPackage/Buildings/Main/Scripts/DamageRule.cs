
namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Subclasses decide how a DamageInfo is applied to targets.
    /// </summary>
    public abstract class DamageRule
    {
        public abstract void Damage(DamageInfo damageInfo);
    }
}
