/*
 * A one-shot buff. Activation gives the asset's rewards to the player found in the scene. Because
 * IsFinished is always true, the controller ends it on its next check.
 */
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    public class GiveRewardBuff : Buff
    {
        private GiveRewardBuffAsset _giveRewardBuffAsset;
        
        public override bool IsFinished => true;

        /// <summary>
        /// Gives the asset's rewards to the player.
        /// </summary>
        public override void Activate()
        {
            RewardManager.TryGiveReward(_giveRewardBuffAsset.RewardDatas, new ContextRewardItemData { Player = Object.FindObjectOfType<Player>() });
        }

        public override void Deactivate() {}
    }
}
