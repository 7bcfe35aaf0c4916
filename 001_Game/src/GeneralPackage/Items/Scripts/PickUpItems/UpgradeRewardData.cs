/*
 * A reward that gives whichever reward the unlock logic currently picks from its serialized unlock
 * data.
 */
using System;
using Game.Scripts.Clone;
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts.PickUpItems
{
    [Serializable]
    public class UpgradeRewardData : RewardData
    {
        [SerializeField] private GeneralUnlockData<RewardData> _rewardData;
        private UnlockLogic<RewardData> _unlockLogic;
        
        public RewardData GetReward()
        {
            // The unlock logic is built on first use and kept, so later calls reuse it.
            if (_unlockLogic == null)
            {
                _unlockLogic = new UnlockLogic<RewardData>(_rewardData);
            }

            return _unlockLogic.GetCurrentData();
        }
        
        public override void GiveReward()
        {
            GetReward().GiveReward();
        }
    }
}
