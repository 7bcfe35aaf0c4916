using System;
using BuildingPlaceMechanics.Scripts;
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
    }
}
