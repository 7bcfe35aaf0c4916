using System;
using Game.Scripts.Buffs;
using UnityEngine;

namespace GeneralPackage.Scripts.Rewards
{
    [Serializable]
    public class GiveBuffRewardData : RewardData
    {
        [SerializeField]
        private BuffAsset _buffAsset;

        public BuffAsset BuffAsset => _buffAsset;
        
        
        public void InitBuff(BuffAsset buffAsset)
        {
            _buffAsset = buffAsset;
        }

        /// <summary>
        /// Adds the buff; the collect effect shows as the context asks.
        /// </summary>
        public override void GiveReward()
        {
            BuffController.Instance.AddBuff(_buffAsset);
            TryShowCollectEffect();
        }
    }
}
