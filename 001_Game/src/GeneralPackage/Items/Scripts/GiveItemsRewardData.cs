/*
 * Gives a list of item stacks as a reward, filled from the inspector, from InitItems or from Init
 * for one item id and count. GiveReward needs a ContextRewardItemData context, adds each valid
 * stack to the inventory and saves once. If any given stack's asset matches the context's temporal
 * magnet item, it refreshes the collector's counter. It then shows the collect effect through the
 * base class.
 */
using System;
using System.Collections.Generic;
using GeneralPackage.Scripts.Inventory;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;

namespace GeneralPackage.Items.Scripts
{
    [Serializable]
    public class GiveItemsRewardData : RewardData
    {
        [SerializeField]
        private List<ItemInstance> _giveItems;

        public List<ItemInstance> GiveItems => _giveItems;
        
        public override List<ItemInstance> Items => _giveItems;
        
        
        /// <summary>
        /// Stores the caller's list itself, so later changes to that list change what this reward
        /// gives.
        /// </summary>
        public void InitItems(List<ItemInstance> items)
        {
            _giveItems = items;
        }

        /// <summary>
        /// Gives count of the one item with this id.
        /// </summary>
        public void Init(string itemId, double count)
        {
            _giveItems = new List<ItemInstance>
            {
                new ItemInstance { ItemAsset = ItemResources.GetItemAsset(itemId), Count = count }
            };
        }

        public override void GiveReward()
        {
            // Without an item context nothing is added and nothing is saved.
            if (!(_contextData is ContextRewardItemData contextData))
            {
                Debug.LogError("ContextRewardItemData null");
                return;
            }

            _giveItems ??= new List<ItemInstance>();

            var magnetItem = contextData.TemporalMagnetItem;
            var isHaveMagnet = false;
                
            foreach (var giveItem in _giveItems)
            {
                // Null entries, entries without an asset and counts of zero or less are skipped; a
                // stack with Count 0 adds nothing.
                if (giveItem == null || giveItem.ItemAsset == null || giveItem.Count <= 0)
                {
                    continue;
                }
                
                // The match is by asset reference only, so any positive count of the magnet's
                // asset triggers the counter update.
                if (magnetItem != null && magnetItem.ItemAsset == giveItem.ItemAsset)
                {
                    isHaveMagnet = true;
                }

                InventoryManager.AddToItem(giveItem);
            }
                
            // Saved once after all additions rather than once per stack.
            SaveManager.Save();
                
            if (isHaveMagnet)
            {
                TryUpdateCollectorView();
            }
            
            TryShowCollectEffect();
        }
        
        /// <summary>
        /// The collector's counter shows the magnet item that came with the reward.
        /// </summary>
        private void TryUpdateCollectorView()
        {
            if (_contextData is ContextRewardItemData { Collector: { } collector, TemporalMagnetItem: { } magnetItem })
                collector.UpdateView(new List<ItemInstance> { magnetItem });
        }
    }
}
