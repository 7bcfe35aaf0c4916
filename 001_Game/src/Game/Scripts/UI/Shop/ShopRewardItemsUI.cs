using System.Collections.Generic;
using GeneralPackage.Items.Scripts;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace Game.Scripts.UI.Shop
{
    public class ShopRewardItemsUI : MonoBehaviour
    {
        [SerializeField] private List<RewardItemCell> _rewardItemCells;

        /// <summary>
        /// Returns false for every input, null and empty lists included, so callers always take
        /// their no-update path.
        /// </summary>
        public bool TryUpdateCells(List<RewardData> datas)
        {
            return false;
        }

        public void UpdateCells(GiveItemsRewardData data)
        {
            
        }

        public void ForceRebuildRewardCells()
        {
            
        }
    }
}
