/*
 * Static inventory over the saved InventoryState; Load must run first to bind that state and give
 * out the start items once. Every change goes through AddToItem, which ignores unknown ids,
 * updates the count, tells OnInventoryChanged the new total, checks map conditions again and
 * saves. Withdraw is the same call with the count negated. The read methods treat a missing id as
 * a count of 0.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MapManagerPackage.Scripts.Conditions;

namespace GeneralPackage.Scripts.Inventory
{
    public static class InventoryManager
    {
        public const string CoinId = "Coin";
        public const string GemId = "Gem";
        
        private static InventoryState inventoryState;
        public static Action<string,double> OnInventoryChanged;
        
        public static void Load()
        {
            inventoryState = SaveManager.GameState.InventoryState;
            TryGiveStartItems();
        }
        
        /// <summary>
        /// The start items are given once per save.
        /// </summary>
        private static void TryGiveStartItems()
        {
            if (inventoryState.WasGiveStartItems)
                return;

            inventoryState.WasGiveStartItems = true;

            foreach (var item in Common.GeneralSettings.Instance.StartItems)
                AddToItem(item);

            SaveManager.Save();
        }

        public static void AddToItem(ItemInstance itemInstance)
        {
            AddToItem(itemInstance.ItemAsset.Id, itemInstance.Count);
        }
        public static void AddToItem(string itemId,double count)
        {
            var itemAsset = ItemResources.GetItemAsset(itemId);

            // Ids with no ItemAsset in ItemResources are dropped without an event or a save.
            if (itemAsset == null) return;
            
            var inventoryItems = inventoryState.GetItems();
            if (inventoryItems.TryGetValue(itemId, out var item))
            {
                // The count is added to the stored total: 10 coins plus -3 from Withdraw leaves 7.
                inventoryItems[itemId] = item+ count;
                
            }
            else
            {
                inventoryItems.Add(itemId, + count);
            }
            
            // Listeners get the new total, not the change.
            OnInventoryChanged?.Invoke(itemId, inventoryItems[itemId]);
            // Conditions on item counts are checked again.
            ConditionManager.UpdateCondition();
            SaveManager.Save();
        }

        public static void Withdraw(ItemInstance itemInstance)
        {
            Withdraw(itemInstance.ItemAsset.Id, itemInstance.Count);
        }
        
        public static void Withdraw(string nameId, double count)
        {
            // Takes the same path as AddToItem with -count, so listeners, conditions and the save
            // all run.
            AddToItem(nameId, -count);
        }

        public static double GetItemCount(string itemId)
        {
            return inventoryState.GetItems().GetValueOrDefault(itemId, 0d);
        }

        public static Dictionary<string, double> GetAllItems()
        {
            return inventoryState.GetItems();
        }

        public static bool HasEnough(ItemInstance itemInstance)
        {
            return HasEnough(itemInstance.ItemAsset.Id, itemInstance.Count);
        }
        
        public static bool HasEnough(string itemId,double count)
        {
            return GetItemCount(itemId) >= count;
        }

        /// <summary>
        /// maxCount is set to the held count whether or not it reaches needCount: 4 held against 6
        /// needed returns false with maxCount 4.
        /// </summary>
        public static bool TryGetMaxEnough(string itemId, double needCount, out double maxCount)
        {
            var count = GetItemCount(itemId);
            maxCount = count;
            return count >= needCount;

        }
    }
}
