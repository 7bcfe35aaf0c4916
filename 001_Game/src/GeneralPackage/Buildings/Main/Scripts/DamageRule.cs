using System.Collections.Generic;
using System.Linq;
using Game.Scripts.Clone;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Subclasses decide how a DamageInfo is applied to targets.
    /// </summary>
    public abstract class DamageRule
    {
        public abstract void Damage(DamageInfo damageInfo);

        /// <summary>
        /// Every unit on the arena whose health has not run out, of any side.
        /// </summary>
        protected static List<Unit> GetAliveUnits()
        {
            return UnityEngine.Object.FindObjectsOfType<Unit>()
                .Where(unit => unit.Data != null && unit.Data.IsDead == false)
                .ToList();
    }
}
}
