using Game.Scripts.Buildings;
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
            Assert.Contains("text GemPackTitle: 100 Gems", shop);
            Assert.Contains("text GemPackPrice: $0.00", shop);
            Assert.Contains("text SubscriptionPrice: $0.00", shop);
            Assert.Contains("text ShopGems: 0", shop);

            device.Execute("tap GemPack");
            Assert.Contains("text ShopGems: 0", device.Execute("look"));

            device.Execute("tap OpenChestButton");
            var opened = device.Execute("look");
            Assert.Contains($"text ShopCoins: {Scenes.StartCoins + Scenes.ShopChestCoins}", opened);
            Assert.Contains("text ChestTimer: 05:00", opened);
            Assert.DoesNotContain("ChestFree", opened);

            device.Execute("tap CloseButton");
            Assert.Equal(GameMode.Play, GameModeManager.Mode);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void OnlyAPaidPurchaseGivesItsRewardOnceAndNoSubscriptionOrRestoreGivesMore()
        {
            var device = Launch.NewGame();
            device.Execute("tap ShopButton");
            device.Execute("tap GemPack");
            device.Execute("tap Subscription");
            Assert.Equal(0, InventoryManager.GetItemCount(InventoryManager.GemId));

            Assert.Equal(PurchaseProcessingResult.Complete, TestStore.CompletePurchase(Scenes.GemPackStoreId));
            Assert.Equal(Scenes.GemPackGems, InventoryManager.GetItemCount(InventoryManager.GemId));
            Assert.Contains($"text ShopGems: {Scenes.GemPackGems}", device.Execute("look"));

            TestStore.CompletePurchase(Scenes.SubscriptionStoreId);
            Assert.False(Game.Scripts.Buffs.BuffController.Instance.HasBuffById("vip"));

            device.Execute("tap CloseButton");
            device.Execute("tap SettingsButton");
            device.Execute("tap RestorePurchasesButton");
            Assert.Equal(Scenes.GemPackGems, InventoryManager.GetItemCount(InventoryManager.GemId));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheChestOpensForAVideoDuringItsCooldownWhichThenGrowsAndFreeAgainOnceItEnds()
        {
            var device = Launch.NewGame();
            device.Execute("tap ShopButton");
            device.Execute("tap OpenChestButton");
            device.Execute("wait 10");
            Assert.Contains("text ChestTimer: 04:50", device.Execute("look"));

            device.Execute("tap OpenChestButton");
            var byVideo = device.Execute("look");
            Assert.Contains($"text ShopCoins: {Scenes.StartCoins + 2 * Scenes.ShopChestCoins}", byVideo);
            Assert.Contains("text ChestTimer: 06:00", byVideo);

            device.Execute("wait 361");
            var ready = device.Execute("look");
            Assert.Contains("text ChestFree: Free", ready);
            Assert.DoesNotContain("ChestTimer", ready);
            device.Execute("tap OpenChestButton");
            Assert.Contains($"text ShopCoins: {Scenes.StartCoins + 3 * Scenes.ShopChestCoins}", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
