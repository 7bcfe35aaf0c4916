using System;

namespace SaveManagerPackage.Scripts.SaveStates
{
    /// <summary>
    /// Chest timing and whether an ad may open it: its stage and expiry, the ad cooldown and the
    /// count of chest ads watched.
    /// </summary>
    [Serializable]
    public class ShopChestState : ISaveState
    {
        /// <summary>
        /// Time of the last opening, stored as a long.
        /// </summary>
        public long LastOpenTime;
        public bool CanOpenForAds;
        /// <summary>
        /// Null in a save made before the chest first ran; read as NotReady.
        /// </summary>
        public ShopChestStatus? Status;
        public DateTimeOffset TimeExpiration;
        public float RandomValueForAds;
        /// <summary>
        /// Chests opened this session; reset on every load.
        /// </summary>
        public int ShopChestCount;
        /// <summary>
        /// Chest ads watched so far; each adds a penalty to the ad cooldown.
        /// </summary>
        public int WatchedAdsCount;
        /// <summary>
        /// Seconds the chest waits after an opening before it can be opened again.
        /// </summary>
        public int AdsCooldown;
        public DateTime LastTimeWatchedAds;
    }
}
