/*
 * Generic base that binds a building to its saved state of type T. Prepare fetches or creates the
 * state for the asset id, hands it the asset, views and callbacks, and subscribes to inventory
 * changes. OnInit and every inventory change run TryInitPrice, which calls the state's Init for a
 * placed building whose full cost cannot be withdrawn. Completion adds the asset's passive income,
 * and Clear clears the place and drops the subscription.
 */
using System;
using BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;

namespace GeneralPackage.Buildings.Main.Scripts
{
    public class Building<T> : AbstractBuilding, IGetProgress where T : BuildingState, new()
    {
        [SerializeField]
        private BuildingStagesView _stagesView;
        [SerializeField]
        private BuildingPlace _buildingPlace;
        
        private T _state;
        
        public T State => _state;

        protected override void Prepare()
        {
            // The saved state of this building's id, or a new one; the runtime links are set on it.
            _state = SaveManager.GameState.BuildingsState.TryGetOrCreateNew<T>(Asset.Id);
            _state.Asset = Asset;
            _state.StagesView = _stagesView;
            _state.BuildingPlace = _buildingPlace;
            _state.Building = this;
            _state.OnInit = OnInit;
            _state.OnBuildingComplete = OnBuildingComplete;

            // Unsubscribed in Clear, so a destroyed building is not priced again.
            InventoryManager.OnInventoryChanged += TryInitPriceOnInventoryChanged;
        }

        private void TryInitPriceOnInventoryChanged(string itemId, double count)
        {
            TryInitPrice();
        }

        private void TryInitPrice()
        {
            if (State.IsPlaced == false)
            {
                return;
            }

            // CanWithdraw is asked for the whole cost count; only when it fails is the state
            // re-initialised.
            if (Asset.Cost.CanWithdraw(Asset.Cost.Count) == false)
            {
                _state.Init();
            }
        }

        protected override void OnInit()
        {
            TryInitPrice();

            // Through the asset, so the completion on init does not run a second time.
            if (State.IsPlaced && Asset.TryCompleteBuilding())
            {
                OnBuildingComplete();
            }
        }

        protected override void OnBuildingComplete()
        {
            TryAddPassiveIncome();
        }

        private void TryAddPassiveIncome()
        {
            // An asset with a zero per-second income count adds nothing to the controller.
            if (Asset.IncomePerSecondInstance.Count == 0)
            {
                return;
            }
            PassiveIncomeController.Instance.AddIncomePerSecond(Asset.IncomePerSecondInstance);
        }
        
        public float GetProgress()
        {
            return State.Progress;
        }
        

        public bool IsHideAll
        {
            get
            {
                return State.IsHideAll;
            }
        }

        /// <summary>
        /// Virtual hook; the base version only clears the building place.
        /// </summary>
        protected virtual void OnHideAll()
        {
            _buildingPlace.Clear();
        }

        protected override void Clear()
        {
            // The place is cleared and the inventory handler removed before the base class clears.
            _buildingPlace.Clear();
            InventoryManager.OnInventoryChanged -= TryInitPriceOnInventoryChanged;
            base.Clear();
        }
    }
}
