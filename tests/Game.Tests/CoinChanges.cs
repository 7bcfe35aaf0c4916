using System;
using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Inventory;

namespace Game.Tests
{
    /// <summary>
    /// Each change of the coins while it is on, so a test tells its job's own payments and rewards from the kill
    /// rewards the live arena adds meanwhile.
    /// </summary>
    internal sealed class CoinChanges : IDisposable
    {
        private double _coins = InventoryManager.GetItemCount(InventoryManager.CoinId);

        public List<double> All { get; } = new List<double>();
        /// <summary>What the coins lost: the payments.</summary>
        public double Paid => -All.Where(change => change < 0).Sum();

        public CoinChanges() => InventoryManager.OnInventoryChanged += Record;

        public void Dispose() => InventoryManager.OnInventoryChanged -= Record;

        private void Record(string itemId, double coins)
        {
            if (itemId != InventoryManager.CoinId) return;
            All.Add(coins - _coins);
            _coins = coins;
        }
    }
}
