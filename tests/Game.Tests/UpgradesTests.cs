/*
 * Checks coin-driven upgrades with the tutorial finished. Reaching UpgradeCoins raises the
 * player's max health and sword damage and changes the smithy label, and losing those coins takes
 * both back. OnUpgrade fires once per track each time its condition starts or stops holding.
 */
using Game.Scripts.Upgrades;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class UpgradesTests
    {
        [Fact]
        public void ReachingTheCoinCountUpgradesThePlayersGearAndTheSmithysLabel()
        {
            var device = Launch.NewGame(finishTutorial: true);
            // What kills paid so far goes, so the player is short of the count.
            InventoryManager.Withdraw(InventoryManager.CoinId, InventoryManager.GetItemCount(InventoryManager.CoinId) - Scenes.StartCoins);
            var before = device.Execute("look");
            Assert.Contains("text SmithyLabel: 10 dmg <size=60%>></size> 20 dmg", before);
            Assert.Matches(@"unit Player Player \d+/10\d ", before);

            // The coin pick-up and some kills later the player holds the count.
            BuffsTests.WalkTo(device, Scenes.CoinPickUpPosition);
            device.Execute("wait 0.5");
            Assert.Contains("text SmithyLabel: 10 dmg <size=60%>></size> 20 dmg", device.Execute("look"));
            // This adds exactly the rest: StartCoins + PickUpCoins + this amount = UpgradeCoins.
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.UpgradeCoins - Scenes.StartCoins - Scenes.PickUpCoins);
            device.Execute("wait 0.1");
            var after = device.Execute("look");
            // The label drops its arrow part, and the player's max health moves from the 10x range
            // to the 15x range.
            Assert.Contains("text SmithyLabel: 20 dmg\n", after);
            Assert.Matches(@"unit Player Player \d+/15\d ", after);
            Assert.Equal(Scenes.StrongSwordDamage, UpgradeController.Instance.GetCurrentWeapons()[0].Damage);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnUnlockMovesOnOnceWhenItsConditionHoldsAndBackWhenItNoLongerDoes()
        {
            Launch.NewGame(finishTutorial: true);
            InventoryManager.Withdraw(InventoryManager.CoinId, InventoryManager.GetItemCount(InventoryManager.CoinId));
            var upgrades = 0;
            UpgradeController.Instance.OnUpgrade += () => upgrades++;

            // The armour's and the weapon's tracks each move on once.
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.UpgradeCoins);
            Assert.Equal(2, upgrades);
            InventoryManager.AddToItem(InventoryManager.CoinId, 10);
            Assert.Equal(2, upgrades);
            Assert.Equal(Scenes.HeavyArmorHp, UpgradeController.Instance.GetPlayerArmor().MaxHp);

            // Withdrawing UpgradeCoins drops below the count and moves both tracks back, for four
            // upgrades in total, with damage back at 10.
            InventoryManager.Withdraw(InventoryManager.CoinId, Scenes.UpgradeCoins);
            Assert.Equal(4, upgrades);
            Assert.Equal(10, UpgradeController.Instance.GetCurrentWeapons()[0].Damage);
            Assert.Empty(Host.Errors);
        }
    }
}
