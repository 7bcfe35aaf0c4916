using System.Globalization;
using System.Text.RegularExpressions;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RewardsTests
    {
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
            Assert.True(Coins(after) >= Coins(before) + Scenes.PickUpCoins);
            Assert.Contains("text ResourceCounter: +", after);

            Assert.DoesNotContain("CoinPickUpLabel", Launch.Again().Execute("look"));
            Assert.True(Host.Errors.Count == 0, string.Join("\n", Host.Errors));
        }

        [Fact]
        public void DuringTheTutorialAPickUpWaits()
        {
            var device = Launch.NewGame();
            var player = Object.FindObjectOfType<Player>();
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
