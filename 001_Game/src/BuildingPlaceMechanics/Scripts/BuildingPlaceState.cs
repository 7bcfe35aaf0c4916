using System;
using GeneralPackage.Scripts.Inventory;
using SaveManagerPackage.Scripts.SaveStates;

namespace BuildingPlaceMechanics.Scripts
{
    /// <summary>
    /// Saved progress of one construction site: what is still to be paid, whether it was shown and
    /// whether the building stands.
    /// </summary>
    [Serializable]
    public class BuildingPlaceState : ISaveState
    {
        /// <summary>
        /// The part of the cost not paid yet; zero once the building is placed.
        /// </summary>
        public ItemInstance LeftToBuildItem;
        /// <summary>
        /// Progress the site reports, from 0 to 1.
        /// </summary>
        public float BuildingProgress;
        public bool IsShowed;
        public bool IsPlaced;
    }
}
