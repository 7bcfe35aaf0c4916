/*
 * Saved inventory: item amounts keyed by id, and whether start items were already given.
 */
using System;
using System.Collections.Generic;
using SaveManagerPackage.Scripts.SaveStates;

namespace GeneralPackage.Scripts.Inventory
{
    [Serializable]
    public class InventoryState : ISaveState
    {
        public Dictionary<string, double> inventoryItemDatas = new Dictionary<string, double>();
        public bool WasGiveStartItems;

        /// <summary>
        /// The live item counts keyed by item id.
        /// </summary>
        public Dictionary<string, double> GetItems()
        {
            // A null field gets an empty dictionary, stored so every later call returns it.
            return inventoryItemDatas ??= new Dictionary<string, double>();
    }
}
}
