using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Items.Scripts;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;
using UnityEngine.UI;

namespace Game.Scripts.UI.Shop
{
    public class ShopRewardItemsUI : MonoBehaviour
    {
        [SerializeField] private List<RewardItemCell> _rewardItemCells;

        /// <summary>
        /// Shows the first item reward of the list; false when it has none.
        /// </summary>
        public bool TryUpdateCells(List<RewardData> datas)
        {
            var data = datas?.OfType<GiveItemsRewardData>().FirstOrDefault();
            if (data == null)
                return false;

            UpdateCells(data);
            return true;
        }

        /// <summary>
        /// A cell per item of the reward; the cells left over are hidden.
        /// </summary>
        public void UpdateCells(GiveItemsRewardData data)
        {
            for (var i = 0; i < _rewardItemCells.Count; i++)
            {
                if (i < data.GiveItems.Count)
                {
                    _rewardItemCells[i].Init(data.GiveItems[i]);
                    _rewardItemCells[i].Show();
                }
                else
                {
                    _rewardItemCells[i].Hide();
                }
            }

            ForceRebuildRewardCells();
        }

        public void ForceRebuildRewardCells()
        {
            LayoutRebuilder.ForceRebuildLayoutImmediate(transform as RectTransform);
        }
    }
}
