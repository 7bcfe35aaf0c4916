using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Inventory
{
    /// <summary>
    /// Finds item assets by id among those in the Resources folder "Items", loaded on first use.
    /// </summary>
    public static class ItemResources
    {
        private const string ItemsPath = "Items";

        private static Dictionary<string, ItemAsset> _itemAssets;

        /// <summary>
        /// Null for an id no item asset has.
        /// </summary>
        public static ItemAsset GetItemAsset(string itemId)
        {
            if (_itemAssets == null)
            {
                _itemAssets = new Dictionary<string, ItemAsset>();

                foreach (ItemAsset itemAsset in Resources.LoadAll<ItemAsset>(ItemsPath))
                    _itemAssets[itemAsset.Id] = itemAsset;
            }

            return _itemAssets.GetValueOrDefault(itemId);
        }
    }
}
