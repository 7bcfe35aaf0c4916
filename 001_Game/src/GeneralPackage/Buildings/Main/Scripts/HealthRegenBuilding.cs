using Game.Scripts.Clone;
using MapManagerPackage.Scripts.Conditions;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Adds its HP regeneration to the player once building completes.
    /// </summary>
    public class HealthRegenBuilding : Building<HealthRegenBuildingState>, ICanRegen
    {
        [SerializeField] private TextMeshProUGUI _text;
        private HealthRegenBuildingAsset _healthRegenBuildingAsset;
        private HealthRegenLogic _healthRegenLogic;
        private ConditionSubscriber _conditionSubscriber;

        private HealthRegenBuildingAsset HealthRegenBuildingAsset => _healthRegenBuildingAsset;

        protected override void OnInit()
        {
            _healthRegenBuildingAsset = (HealthRegenBuildingAsset)Asset;
            // Regen values come from the asset's base data, fixed at init.
            _healthRegenLogic = new HealthRegenLogic(_healthRegenBuildingAsset.BaseRegenData);
        }

        protected override void OnBuildingComplete()
        {
            AddRegen();
        }

        /// <summary>
        /// Hands the regen logic the player's health and adds it to the player's regen logics,
        /// which the player updates.
        /// </summary>
        private void AddRegen()
        {
            var player = Object.FindObjectOfType<Player>();

            _healthRegenLogic.Init(player.Data.Health, player.Data, HealthRegenBuildingAsset.BaseRegenData, this,
                player.ShowHealPoint);
            player.HealthRegenLogics.AddLast(_healthRegenLogic);
        }

        /// <summary>
        /// Takes this building's regen off the player.
        /// </summary>
        private void RemoveRegen()
        {
            var player = Object.FindObjectOfType<Player>();

            if (player != null)
            {
                player.HealthRegenLogics.Remove(_healthRegenLogic);
            }
        }

        /// <summary>
        /// Regeneration is allowed only while the building stands.
        /// </summary>
        public bool CanRegen()
        {
            return State.IsPlaced;
        }
    }
}
