using Game.Scripts.Clone;
using MapManagerPackage.Scripts.Conditions;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Adds flat and max HP regeneration stat changers once building completes.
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
            _healthRegenBuildingAsset = AssetRepository.GetBuildingAssetByIndex<HealthRegenBuildingAsset>(
                     BuildingData.AssetId,
                     MapSaveData.SelectedVariantIndex);
            // Regen values come from the asset's base data, fixed at init.
            _healthRegenLogic = new HealthRegenLogic(_healthRegenBuildingAsset.BaseRegenData);
        }

        protected override void OnBuildingComplete()
        {
            AddRegen();
        }

        /// <summary>
        /// Creates stat changers for current and max regen, runs them through the regen logic, then
        /// registers both in the global collection.
        /// </summary>
        private void AddRegen()
        {
            var statChangerCurrent =
                new StatChanger(Game.Scripts.Upgrades.Stat.hpRegenFlat, StatOperation.Adding,
                    _healthRegenLogic.CurrentRegen);
            var statChangerMax =
                new StatChanger(Game.Scripts.Upgrades.Stat.hpRegenMax, StatOperation.Adding,
                    _healthRegenLogic.MaxRegen);
            _healthRegenLogic.CallStatAdder(statChangerCurrent.Stat);
            _healthRegenLogic.CallStatAdder(statChangerMax.Stat);
            DuckCollections.StatChangerDuckCollection.Items.Add(statChangerCurrent);
            DuckCollections.StatChangerDuckCollection.Items.Add(statChangerMax);
        }

        /// <summary>
        /// Removes every flat and max regen changer in the collection, including ones added by
        /// other buildings.
        /// </summary>
        private void RemoveRegen()
        {
            DuckCollections.StatChangerDuckCollection.Items.RemoveAll(x =>
                x.Stat is Game.Scripts.Upgrades.Stat.hpRegenFlat);
            DuckCollections.StatChangerDuckCollection.Items.RemoveAll(x =>
                x.Stat is Game.Scripts.Upgrades.Stat.hpRegenMax);
        }

        /// <summary>
        /// Regeneration is allowed only when the current storable is ready to collect.
        /// </summary>
        public bool CanRegen()
        {
            return State.CurrentStorable.IsReadyToCollect;
        }

        private void SetText()
        {
            var storable = State.CurrentStorable;
            // Shows current/max storage, or "0/0" when the storable cannot store.
            _text.text = storable.CanStore ?
                $"{storable.CurrentStoreCountInt}/<color=green>{storable.MaxStoreCountInt}</color>" :
                "0/0";
        }
    }
}
