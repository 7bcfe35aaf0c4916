/*
 * Tests the coin pick-up, the ad box and how the tutorial holds pick-ups back. Tests walk the
 * player with BuffsTests.WalkTo, read coins with Coins, and use Launch.Again to check that a taken
 * pick-up stays gone. On failure, the error checks print every logged host error.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests
    {
        /// <summary>
        /// Parses the coin counter from a look output with the invariant culture.
        /// </summary>
        private static double Coins(string screen) =>
            double.Parse(Regex.Match(screen, @"text Coins: ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        [Fact]
        public void WalkingOverThePickUpGivesItsCoinsOnceForGood()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var before = device.Execute("look");
            Assert.Contains($"text CoinPickUpLabel: +{Scenes.PickUpCoins} coins", before);

            BuffsTests.WalkTo(device, Scenes.CoinPickUpPosition);
            device.Execute("wait 0.5");
            var after = device.Execute("look");
            Assert.DoesNotContain("CoinPickUpLabel", after);
            // The >= check allows coins gained in the half second besides the pick-up, and the
            // resource counter shows a "+" gain.
            Assert.True(Coins(after) >= Coins(before) + Scenes.PickUpCoins);
            Assert.Contains("text ResourceCounter: +", after);

            // A second launch on the same save still has no pick-up, so taking it is kept.
            Assert.DoesNotContain("CoinPickUpLabel", Launch.Again().Execute("look"));
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }

        [Fact]
        public void AnAdBoxComesAfterItsDelayIsTakenByWalkingOntoItAndGoesWhenItsTimeEnds()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var point = Scenes.AdBoxPoints[0];
            // The expected look line uses one decimal per axis and the invariant culture, to match
            // the device's formatting of the spawn point.
            var box = string.Create(CultureInfo.InvariantCulture, $"pick-up AdBox(Clone) at ({point.x:F1}, {point.y:F1}, {point.z:F1})");
            device.Execute("wait 2");
            Assert.DoesNotContain("AdBox", device.Execute("look"));

            // Once the player holds the coins, the box comes after its delay; coins that keep coming in, as kills pay,
            // do not put it off.
            InventoryManager.AddToItem(InventoryManager.CoinId, Scenes.AdBoxFromCoins - InventoryManager.GetItemCount(InventoryManager.CoinId));
            var from = Time.time;
            string screen;
            while (!(screen = device.Execute("look")).Contains(box))
            {
                Assert.True(Time.time < from + Scenes.AdBoxMaxDelay + 0.5f, screen);
                device.Execute("wait 0.2");
                InventoryManager.AddToItem(InventoryManager.CoinId, 1);
            }
            // The box must not have come before AdBoxMinDelay.
            Assert.True(Time.time >= from + Scenes.AdBoxMinDelay);

            BuffsTests.WalkTo(device, point);
            device.Execute("wait 0.5");
            var taken = device.Execute("look");
            Assert.DoesNotContain("AdBox", taken);
            // The coins must grow by at least AdBoxCoins from the screen on which the box first
            // showed.
            Assert.True(Coins(taken) >= Coins(screen) + Scenes.AdBoxCoins);

            // The next, left where it lies, goes once its time is over.
            BuffsTests.WalkTo(device, Vector3.zero);
            while (!device.Execute("look").Contains(box))
            {
                Assert.True(Time.time < from + 2 * Scenes.AdBoxMaxDelay + 0.5f);
                device.Execute("wait 0.2");
            }
            // Half a second before AdBoxTime runs out the box is still there, and a second later
            // it has gone.
            device.Execute($"wait {Scenes.AdBoxTime - 0.5}");
            Assert.Contains(box, device.Execute("look"));
            device.Execute("wait 1");
            Assert.DoesNotContain("AdBox", device.Execute("look"));
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }

        [Fact]
        public void DuringTheTutorialAPickUpWaits()
        {
            var device = Launch.NewGame();
            var player = Object.FindObjectOfType<Player>();
            // The player is set onto the pick-up every frame for 60 frames. The label must remain
            // afterwards, so nothing was taken during the tutorial.
            for (var frame = 0; frame < 60; frame++)
            {
                player.transform.position = Scenes.CoinPickUpPosition;
                Host.Step();
            }
            Assert.Contains("CoinPickUpLabel", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }
    }
}
