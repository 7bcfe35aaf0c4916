using System;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class RemoveAdsRewardData : RewardData
    {
        /// <summary>
        /// Marks the purchase as bought and saves at once, then notifies ads so they can react.
        /// </summary>
        public override void GiveReward()
        {
            SavesManager.Saves.Monetization.TryGetOrCreate(_data.Id).IsBought = true;
            SavesManager.Save();
            ServiceLocator.Instance.Get<IAds>().InvokeEvent();
        }
    }
}
