/*
 * A data asset listing the rewards that GiveRewardBuff gives; SerializeReference lets the list
 * hold subclasses of RewardData.
 */
using System.Collections.Generic;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace Game.Scripts.Buffs
{
    [CreateAssetMenu(fileName = "GiveRewardBuffAsset", menuName = "Game/Buffs/GiveRewardBuffAsset")]
    public class GiveRewardBuffAsset : BuffAsset
    {
        [SerializeReference]
        public List<RewardData> RewardDatas;
    }
}
