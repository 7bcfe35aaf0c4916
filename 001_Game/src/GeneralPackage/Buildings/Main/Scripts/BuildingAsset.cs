using System.Collections.Generic;
using BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Inventory;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Shared config for every building type.
    /// </summary>
    public abstract class BuildingAsset : ScriptableObject, IBuildingPlaceAsset
    {
        public string Id;
        public string DisplayName;
        public Sprite Sprite;
        public SaveBuildingType SaveBuildingType;
        /// <summary>
        /// The total resource paid in gradually at the site. Its Count is also the divisor for
        /// progress.
        /// </summary>
        public ItemInstance Cost;

        [SerializeReference]
        public List<ConditionData> ShowPlaceConditions;

        [SerializeReference]
        public List<ConditionData> LockPlaceConditions;

        /// <summary>
        /// Unlike the other condition lists, this one has no getter.
        /// </summary>
        [SerializeReference]
        public List<ConditionData> HideAllConditions;

        /// <summary>
        /// Resource granted per second once the building is placed. Zero disables passive income.
        /// </summary>
        public ItemInstance IncomePerSecondInstance;

        public string GetId => Id;

        public ItemInstance GetCost => Cost;
        public List<ConditionData> GetShowPlaceConditions => ShowPlaceConditions;
        public List<ConditionData> GetLockPlaceConditions => LockPlaceConditions;
    }
}
