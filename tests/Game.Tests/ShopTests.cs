/*
 * Drives the shop and bar screens of a fresh game through a text device. The tap command presses a
 * named button, look returns a screen dump and wait moves time on. A purchase pays out only when
 * TestStore completes it. Each completed purchase is then checked against the inventory, the
 * revenue events in AmplitudeService.Events and the saved payment count. The potion and chest
 * tests read coin movements through CoinChanges and the timers shown on screen. Every test ends by
 * requiring Host.Errors to be empty, so any error logged along the way fails it.
 */
using System.Linq;
using AmplitudeNS;
using Game.Scripts.Buffs;
using Game.Scripts.Buildings;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        [Fact]
        public void TheShopShowsItsPricesSellsNothingUnpaidAndItsChestGivesItsReward()
        {
            var device = Launch.NewGame();
            device.Execute("tap ShopButton");
            var shop = device.Execute("look");
            // The dump lists each text element as "text Name: value", so these checks match exact
            // labels, prices and the starting gem count.
            Assert.Contains("text GemPackTitle: 100 Gems", shop);
            Assert.Contains("text GemPackPrice: $0.99", shop);
            Assert.Contains("text SubscriptionPrice: $4.99", shop);
            Assert.Contains("text ShopGems: 0", shop);

            // Tapping the pack only starts a purchase; with no store completion the gem count
            // stays at zero.
            device.Execute("tap GemPack");
            Assert.Contains("text ShopGems: 0", device.Execute("look"));

            // The first opening is free: it adds ShopChestCoins to the starting coins and starts
            // the cooldown, so the Free label is gone and a timer shows.
            device.Execute("tap OpenChestButton");
            var opened = device.Execute("look");
            Assert.Contains($"text ShopCoins: {Scenes.StartCoins + Scenes.ShopChestCoins}", opened);
            // Contains matches a prefix here, so any timer text that starts with 0, such as 00:59,
            // passes.
            Assert.Contains("text ChestTimer: 0", opened);
            Assert.DoesNotContain("ChestFree", opened);

            // Closing the shop must return the game to Play mode.
            device.Execute("tap CloseButton");
            Assert.Equal(GameMode.Play, GameModeManager.Mode);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnlyAPaidPurchaseGivesItsRewardAndIsReportedWithItsPriceOnceAndNoSubscriptionOrRestoreGivesMore()
        {
            var device = Launch.NewGame();
            // Tapping the gem pack and the subscription only asks the store; nothing is granted
            // until TestStore completes the purchase.
            device.Execute("tap ShopButton");
            device.Execute("tap GemPack");
            device.Execute("tap Subscription");
            Assert.Equal(0, InventoryManager.GetItemCount(InventoryManager.GemId));

            // Completing the gem pack must return Complete, add GemPackGems, refresh the shop
            // label and log exactly one revenue event with its product id and its 0.99 price.
            Assert.Equal(PurchaseProcessingResult.Complete, TestStore.CompletePurchase(Scenes.GemPackStoreId));
            Assert.Equal(Scenes.GemPackGems, InventoryManager.GetItemCount(InventoryManager.GemId));
            Assert.Contains($"text ShopGems: {Scenes.GemPackGems}", device.Execute("look"));
            var paid = Assert.Single(AmplitudeService.Events, e => e.Name == "revenue").Properties;
            // Price goes through Convert.ToDecimal, so whatever numeric type the event stores
            // compares against 0.99m.
            Assert.Equal((Scenes.GemPackStoreId, 0.99m), ((string)paid["ProductId"], System.Convert.ToDecimal(paid["Price"])));
            Assert.Equal(1, SaveManager.GameState.StatisticState.GetPaymentsCount());

            // The subscription is reported as revenue at 4.99, but it must not add the vip buff.
            TestStore.CompletePurchase(Scenes.SubscriptionStoreId);
            Assert.False(Game.Scripts.Buffs.BuffController.Instance.HasBuffById("vip"));
            Assert.Equal(4.99m, System.Convert.ToDecimal(AmplitudeService.Events.Last(e => e.Name == "revenue").Properties["Price"]));

            device.Execute("tap CloseButton");
            device.Execute("tap SettingsButton");
            // Restoring purchases must add no gems, no revenue event and no payment. That leaves
            // one paid gem pack and two revenue events in total.
            device.Execute("tap RestorePurchasesButton");
            Assert.Equal(Scenes.GemPackGems, InventoryManager.GetItemCount(InventoryManager.GemId));
            Assert.Equal(2, AmplitudeService.Events.Count(e => e.Name == "revenue"));
            Assert.Equal(1, SaveManager.GameState.StatisticState.GetPaymentsCount());
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheBarsPotionTakesItsCoinsAndAddsItsBuffAndBoughtAgainFillsItAgain()
        {
            var device = Launch.NewGame();
            device.Execute("tap BarButton");
            var bar = device.Execute("look");
            // A fresh game has enough coins for the potion, so its price shows and the video offer
            // does not.
            Assert.Contains("text PotionTitle: Up +25%", bar);
            Assert.Contains($"text PotionPrice: {Scenes.PotionCost}", bar);
            Assert.DoesNotContain("PotionForAd", bar);

            // Buying takes PotionCost off StartCoins and adds the buff whose id is PotionId.
            device.Execute("tap BuyPotionButton");
            Assert.Contains($"text BarCoins: {Scenes.StartCoins - Scenes.PotionCost}", device.Execute("look"));
            Assert.True(BuffController.Instance.HasBuffById(Scenes.PotionId));

            // Bought again while on, it takes its coins and its buff starts its time over.
            device.Execute("wait 10");
            // CoinChanges collects coin changes only while it is alive, so Paid covers just this
            // second purchase.
            using (var coins = new CoinChanges())
            {
                device.Execute("tap BuyPotionButton");
                Assert.Equal(Scenes.PotionCost, coins.Paid);
            }
            // Leaving the bar shows the buff timer. A reading of 00:59 or 01:00 shows that the
            // time restarted rather than kept counting down from the earlier purchase, and both
            // readings are allowed.
            device.Execute("tap PlayButton");
            Assert.Matches(@"text BuffTime: (00:59|01:00)\n", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APotionWithoutItsCoinsTakesNoneAndComesForAVideo()
        {
            var device = Launch.NewGame();
            // This withdraws coins until exactly PotionCost - 10 remain, ten short of the price.
            // For example, with StartCoins 100 and PotionCost 50, it withdraws 60 and leaves 40.
            var coins = Scenes.PotionCost - 10;
            InventoryManager.Withdraw(new ItemInstance { ItemAsset = GeneralSettings.Instance.CoinAsset, Count = Scenes.StartCoins - coins });
            device.Execute("tap BarButton");
            // Short of coins, the bar offers the potion for a video.
            Assert.Contains("text PotionForAd: Free for a video", device.Execute("look"));

            // The coin count must stay unchanged, yet the buff is still granted.
            device.Execute("tap BuyPotionButton");
            Assert.Contains($"text BarCoins: {coins}", device.Execute("look"));
            Assert.True(BuffController.Instance.HasBuffById(Scenes.PotionId));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheChestOpensForAVideoDuringItsCooldownWhichThenGrowsAndFreeAgainOnceItEnds()
        {
            var device = Launch.NewGame();
            device.Execute("tap ShopButton");
            device.Execute("tap OpenChestButton");
            // Only the 00:5 prefix is checked, so any remaining time from 00:50 to 00:59 passes.
            device.Execute("wait 10");
            Assert.Contains("text ChestTimer: 00:5", device.Execute("look"));

            // The using declaration keeps the recorder alive to the end of the test, so it covers
            // both later openings.
            using var coins = new CoinChanges();
            // Opening during the cooldown still pays ShopChestCoins and restarts the timer. It
            // sets AdsCooldown to ShopChestCooldown + 60, the growth named in the test.
            device.Execute("tap OpenChestButton");
            var byVideo = device.Execute("look");
            // All holds doubles, hence the cast.
            Assert.Contains((double)Scenes.ShopChestCoins, coins.All);
            Assert.Contains($"text ShopCoins: {InventoryManager.GetItemCount(InventoryManager.CoinId)}", byVideo);
            Assert.Contains("text ChestTimer: 0", byVideo);
            Assert.Equal(Scenes.ShopChestCooldown + 60, SaveManager.GameState.ShopState.ShopChestState.AdsCooldown);

            // Waiting one second past ShopChestCooldown + 60 outlasts that longer cooldown, so the
            // chest shows Free and no timer.
            device.Execute($"wait {Scenes.ShopChestCooldown + 61}");
            var ready = device.Execute("look");
            Assert.Contains("text ChestFree: Free", ready);
            Assert.DoesNotContain("ChestTimer", ready);
            // Clearing All makes the next check see only the free opening's coins.
            coins.All.Clear();
            device.Execute("tap OpenChestButton");
            Assert.Contains((double)Scenes.ShopChestCoins, coins.All);
            Assert.Contains($"text ShopCoins: {InventoryManager.GetItemCount(InventoryManager.CoinId)}", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
