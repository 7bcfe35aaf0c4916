using System;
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

        /// <summary>
        /// The saved state of this building, found on Init; runtime only.
        /// </summary>
        [NonSerialized] private BuildingState _state;
        [NonSerialized] private bool _isCompleted;

        public string GetId => Id;

        /// <summary>
        /// Forgets a completion from an earlier scene, so the building completes again when
        /// loaded.
        /// </summary>
        public void Prepare()
        {
            _isCompleted = false;
        }

        /// <summary>
        /// Finds this building's saved state and starts its construction site.
        /// </summary>
        public void Init()
        {
            SaveManager.GameState.BuildingsState.TryGet(Id, out _state);
            _state?.Init();
        }

        /// <summary>
        /// True once, the first time it is asked after the building has been placed.
        /// </summary>
        public bool TryCompleteBuilding()
        {
            if (_isCompleted || _state == null || _state.IsPlaced == false)
            {
                return false;
            }

            _isCompleted = true;
            return true;
        }

        public ItemInstance GetCost => Cost;
        public List<ConditionData> GetShowPlaceConditions => ShowPlaceConditions;
        public List<ConditionData> GetLockPlaceConditions => LockPlaceConditions;
    }
}
