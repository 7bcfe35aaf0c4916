/*
 * Checks the inventory's running totals, its change events and withdrawals, and how the coin
 * counter shows a fractional coin count. The first test drives the static InventoryManager
 * directly. The second walks the player through a scripted device and reads its "look" text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class InventoryTests
    {
        [Fact]
        public void CoinsAreAddedReportedAndWithdrawnAndUnknownItemsIgnored()
        {
            // Clearing and saving the stored prefs before booting and loading fixes the starting
            // counts: coins begin at Scenes.StartCoins and gems at zero, which the expected totals
            // rely on.
            PlayerPrefs.DeleteAll();
            PlayerPrefs.Save();
            Scenes.Boot();
            InventoryManager.Load();
            var changes = new List<(string, double)>();
            void Record(string id, double total) => changes.Add((id, total));
            // The handler is removed in the finally block, so this static event never keeps
            // appending to this list once the test ends, even if an assertion fails.
            InventoryManager.OnInventoryChanged += Record;
            try
            {
                InventoryManager.AddToItem(InventoryManager.CoinId, 30);
                InventoryManager.AddToItem(InventoryManager.CoinId, 20);
                InventoryManager.AddToItem(InventoryManager.GemId, 3);
                var start = Scenes.StartCoins;
                // Each event carries the item's new total, not the amount added. With start coins
                // S, the two coin additions report S+30 and then S+50.
                Assert.Equal(new[] { (InventoryManager.CoinId, start + 30d), (InventoryManager.CoinId, start + 50d), (InventoryManager.GemId, 3d) }, changes);
                Assert.Equal(start + 50, InventoryManager.GetItemCount(InventoryManager.CoinId));

                Assert.True(InventoryManager.HasEnough(InventoryManager.CoinId, start + 50));
                Assert.False(InventoryManager.HasEnough(InventoryManager.CoinId, start + 51));
                // Withdrawing S+45 from S+50 leaves 5, and the withdrawal raises a fourth event
                // carrying that total.
                InventoryManager.Withdraw(InventoryManager.CoinId, start + 45);
                Assert.Equal(5, InventoryManager.GetItemCount(InventoryManager.CoinId));
                Assert.Equal((InventoryManager.CoinId, 5d), changes[^1]);

                // An unknown id is neither stored nor reported, so the event count stays at four.
                InventoryManager.AddToItem("NoSuchItem", 10);
                Assert.Equal(0, InventoryManager.GetItemCount("NoSuchItem"));
                Assert.Equal(4, changes.Count);
            }
            finally
            {
                InventoryManager.OnInventoryChanged -= Record;
            }
        }

        [Fact]
        public void TheCoinCounterShowsWholeCoinsAfterAPartPaidPlace()
        {
            var device = Launch.NewGame();
            BuffsTests.WalkTo(device, Scenes.Site1Position);
            device.Execute("wait 0.4");
            device.Execute("hold -1 0 1");
            var coins = InventoryManager.GetItemCount(InventoryManager.CoinId);
            // The count must hold a fraction, and the label must show Math.Round of it; for
            // example, 37.6 coins reads "Coins: 38".
            Assert.NotEqual(Math.Round(coins), coins);
            Assert.InRange(coins, 1, Scenes.StartCoins - 1);
            Assert.Equal($"{Math.Round(coins)}", Regex.Match(device.Execute("look"), @"text Coins: (.*)").Groups[1].Value);
            Assert.Empty(Host.Errors);
        }
    }
}
