using System;
using BuildingPlaceMechanics.Scripts;
using GeneralPackage.Buildings.BuildingPlaceMechanics.Scripts;
using SaveManagerPackage.Scripts;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Buildings.Main.Scripts
{
    /// <summary>
    /// Serializable save record that pairs a building Id with its placement state.
    /// </summary>
    [Serializable]
    public class BuildingState : ISaveState
    {
        public string Id;

        public BuildingPlaceState BuildingPlaceState;

        /// <summary>
        /// Runtime links set by the building each session; they are not saved.
        /// </summary>
        [NonSerialized] public BuildingAsset Asset;
        [NonSerialized] public BuildingStagesView StagesView;
        [NonSerialized] public BuildingPlace BuildingPlace;
        [NonSerialized] public IGetProgress Building;
        [NonSerialized] public Action OnInit;
        [NonSerialized] public Action OnBuildingComplete;

        [NonSerialized] private bool _isHideAll;

        public bool IsPlaced => BuildingPlaceState != null && BuildingPlaceState.IsPlaced;

        /// <summary>
        /// The building's progress for its stages: 1 once placed, 0 while its site is still paid.
        /// </summary>
        public float Progress => IsPlaced ? 1 : 0;

        /// <summary>
        /// True once the stages view has hidden the whole building.
        /// </summary>
        public bool IsHideAll => _isHideAll;

        /// <summary>
        /// Starts the construction site with the whole cost still to pay, unless it is saved, and
        /// lets the stages view follow the building's progress.
        /// </summary>
        public void Init()
        {
            BuildingPlaceState ??= new BuildingPlaceState { LeftToBuildItem = Asset.Cost.Copy() };

            BuildingPlace.OnProgressChanged = OnProgressChanged;
            BuildingPlace.Init(BuildingPlaceState, Asset);

            StagesView.OnHideAll = () => _isHideAll = true;
            StagesView.Init(Building, Asset.HideAllConditions);
        }

        /// <summary>
        /// A site paid in full counts as a bought building, which completes it.
        /// </summary>
        private void OnProgressChanged()
        {
            if (IsPlaced)
            {
                // The building's stage shows, then the stages end: the end views show and the
                // site's views hide.
                StagesView.CheckNextStage(false);
                StagesView.CheckNextStage(false);
                BuyManager.OnBuyBuilding?.Invoke(Asset);
            }
        }
    }
}
