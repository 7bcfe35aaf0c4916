using System;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Event;
using SaveManagerPackage.Scripts.SaveStates;
using SaveManagerPackage.Scripts.Services;
using SaveManagerPackage.Scripts.Services.Configs;

namespace Game.Scripts.UI.Shop
{
    /// <summary>
    /// Stores the chest state and the ad cooldown in saved data.
    /// </summary>
    public static class ShopChestManager
    {
        private static ShopChestState _state;
        private static int _chestСooldown;
        
        /// <summary>
        /// Creating the state for the first time sets LastTimeFree to now. ShopChestCount is reset
        /// to 0 on every load.
        /// </summary>
        public static void Load()
        {
            _state = DataProcessingService.GetOrAdd(ShopChestState.SaveKey, () => new ShopChestState { LastTimeFree = DateTime.UtcNow });
            _state.ShopChestCount = 0;
            DataProcessingService.Set(ShopChestState.SaveKey, _state);
        }

        /// <summary>
        /// Returns the saved cooldown length in seconds, not the time remaining since it was set.
        /// </summary>
        public static int GetTimeLeftCooldownChest()
        {
            return DataProcessingService.Get<int>(ShopChestData.SaveKey_AdsCooldown);
        }

        public static bool CanOpenShopChestForAds()
        {
            return GetTimeLeftCooldownChest() <= 0;
        }
        
        public static void IssueRewardForOpeningChest(bool isFree)
        {
            if (isFree)
            {
                ResetLastTimeOpen();
            }
            
            SetCanOpenShopChestForAds(false);
        }
        
        private static void ResetLastTimeOpen()
        {
            _state.LastTimeFree = DateTime.UtcNow;
            DataProcessingService.Set(ShopChestState.SaveKey, _state);
        }
        
        /// <summary>
        /// Cooldown is the base plus the penalty for each watched ad; with base 300, 2 watched ads
        /// and a penalty of 60, it is 420 seconds.
        /// </summary>
        private static void SetCanOpenShopChestForAds(bool canOpenForAds)
        {
            _chestСooldown = canOpenForAds
                ? 0
                : BalanceSettings.Instance.ShopChest.BaseCooldownFromSecond + DataProcessingService.Get<int>(ShopChestData.SaveKey_Watched) * BalanceSettings.Instance.ShopChest.PenaltyFromSecond;
            
            DataProcessingService.Set(ShopChestData.SaveKey_AdsCooldown, _chestСooldown);
        }
    }
}
