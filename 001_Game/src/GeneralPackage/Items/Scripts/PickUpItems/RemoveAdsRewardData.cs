using System;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Rewards;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class RemoveAdsRewardData : RewardData
    {
        /// <summary>
        /// Turns ads off in the save and saves at once, then notifies ads so they can react.
        /// </summary>
        public override void GiveReward()
        {
            SaveManager.GameState.GeneralState.IsAdsDisabled = true;
            SaveManager.Save();
            AdsController.Instance.OnAdsDisable?.Invoke();
        }
    }
}
