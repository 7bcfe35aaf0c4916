using Game.Scripts.Clone.AI;
using GeneralPackage.Buildings.Main.Scripts;
using UnityEngine;

namespace Game.Scripts.Clone
{
    /// <summary>
    /// The player's bar over its point. The bar goes at a death, so each respawn makes it again.
    /// </summary>
    public class HealthView
    {
        private readonly Transform _healthBarPoint;

        public HealthView(Transform healthBarPoint)
        {
            _healthBarPoint = healthBarPoint;
        }

        /// <summary>
        /// A new bar that shows the data's health from now on.
        /// </summary>
        public void Init(UnitData data)
        {
            var healthBar = CloneFactory.CreateHealthBar(_healthBarPoint, out _);
            data.Health.Init(new HealthBarHolder(healthBar, data.Health, data.Health, false, false));
        }
    }
}
