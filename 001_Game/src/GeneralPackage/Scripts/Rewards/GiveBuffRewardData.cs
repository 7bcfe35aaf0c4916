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
        /// Only the buff asset is carried. Granting does nothing here, and no collect effect is
        /// shown.
        /// </summary>
        public override void GiveReward()
        {
        }
    }
}
