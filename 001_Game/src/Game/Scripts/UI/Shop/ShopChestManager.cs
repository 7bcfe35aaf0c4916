using System;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Rewards;
using SaveManagerPackage.Scripts.SaveStates;

namespace Game.Scripts.UI.Shop
{
    /// <summary>
    /// Stores the chest state and the ad cooldown in saved data.
    /// </summary>
    public static class ShopChestManager
    {
        private static ShopChestState _state;

        private static ShopChestData ChestSettings => GeneralSettings.Instance.AdsSettings.ShopChestData;

        /// <summary>
        /// The saved chest state; Load must have run.
        /// </summary>
        public static ShopChestState State => _state;
        private static int _chestCooldown;
        
        /// <summary>
        /// Creating the state for the first time sets LastOpenTime to now. ShopChestCount is reset
        /// to 0 on every load.
        /// </summary>
        public static void Load()
        {
            _state = SaveManager.GameState.ShopState.ShopChestState ??= new ShopChestState { LastOpenTime = DateTime.UtcNow.ToBinary() };
            _state.ShopChestCount = 0;
            SaveManager.Save();
        }

        /// <summary>
        /// Returns the saved cooldown length in seconds, not the time remaining since it was set.
        /// </summary>
        public static int GetTimeLeftCooldownChest()
        {
            return _state.AdsCooldown;
        }

        public static bool CanOpenShopChestForAds()
        {
            return GetTimeLeftCooldownChest() <= 0;
        }
        
        /// <summary>
        /// Gives the chest reward of the ads settings, then starts the cooldown.
        /// </summary>
        public static void IssueRewardForOpeningChest(bool isFree)
        {
            RewardManager.TryGiveReward(ChestSettings.RewardData, new ContextRewardItemData());
            _state.ShopChestCount++;

            if (isFree)
            {
                ResetLastTimeOpen();
            }
            
            SetCanOpenShopChestForAds(false);
        }
        
        private static void ResetLastTimeOpen()
        {
            _state.LastOpenTime = DateTime.UtcNow.ToBinary();
            SaveManager.Save();
        }
        
        /// <summary>
        /// Cooldown is the base plus the penalty for each watched ad; with base 300, 2 watched ads
        /// and a penalty of 60, it is 420 seconds.
        /// </summary>
        private static void SetCanOpenShopChestForAds(bool canOpenForAds)
        {
            _chestCooldown = canOpenForAds
                ? 0
                : ChestSettings.Cooldown + _state.WatchedAdsCount * ChestSettings.PenaltyCooldown;
            
            _state.CanOpenForAds = canOpenForAds;
            _state.AdsCooldown = _chestCooldown;
            SaveManager.Save();
        }

        /// <summary>
        /// Counts one more chest ad watched, which lengthens the next cooldown.
        /// </summary>
        public static void AddWatchedAds()
        {
            _state.WatchedAdsCount++;
            _state.LastTimeWatchedAds = DateTime.UtcNow;
            SaveManager.Save();
        }
    }
}
