using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Chest timing and whether an ad may open it.
    /// </summary>
    [Serializable]
    public class ShopChestState : ISaveState
    {
        /// <summary>
        /// Time of the last opening, stored as a long.
        /// </summary>
        public long LastOpenTime;
        public bool CanOpenForAds;
    }
}
