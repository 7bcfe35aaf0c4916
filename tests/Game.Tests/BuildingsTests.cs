using System.Text.RegularExpressions;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class BuildingsTests
    {
        private static double Coins(string screen) =>
            double.Parse(Regex.Match(screen, @"text Coins: ([\d.]+)").Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);

        [Fact]
        public void StandingOnAPlacePaysItsCostToABuildingThatEarnsAndStandsAfterARestart()
        {
            var device = Launch.NewGame();
            Assert.Contains("text Site1Price: <color=gold>0.05/k</color>", device.Execute("look"));

            // Three seconds east reach the place; a second later the paying has begun.
            device.Execute("hold 1 0 3");
            device.Execute("wait 1");
            var paying = device.Execute("look");
            Assert.InRange(Coins(paying), Scenes.StartCoins - Scenes.Site1Cost + 1, Scenes.StartCoins - 1);
            Assert.DoesNotContain("Site1Model", paying);

            device.Execute("wait 1");
            var built = device.Execute("look");
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.Site1Cost}", built);
            Assert.Contains("text Site1Model: Site1", built);
            Assert.DoesNotContain("Site1Price", built);
            Assert.Equal(Scenes.Site1Income, PassiveIncomeController.Instance.GetCurrentIncomePerSecond(GeneralSettings.Instance.CoinAsset));

            var again = Launch.Again().Execute("look");
            Assert.Contains("text Site1Model: Site1", again);
            Assert.DoesNotContain("Site1Price", again);
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.Site1Cost}", again);
            Assert.Equal(Scenes.Site1Income, PassiveIncomeController.Instance.GetCurrentIncomePerSecond(GeneralSettings.Instance.CoinAsset));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void APlacePaysOnlyWhileThePlayerStandsOnItAndKeepsWhatWasPaid()
        {
            var device = Launch.NewGame();
            device.Execute("wait 3");
            Assert.Contains($"text Coins: {Scenes.StartCoins}", device.Execute("look"));

            device.Execute("hold 1 0 3");
            device.Execute("wait 0.7");
            device.Execute("hold -1 0 1");
            var left = Coins(device.Execute("look"));
            Assert.InRange(left, Scenes.StartCoins - Scenes.Site1Cost + 1, Scenes.StartCoins - 1);
            device.Execute("wait 3");
            Assert.Equal(left, Coins(device.Execute("look")));

            // Back on it, the place waits its delay again and then takes only what is still to pay.
            device.Execute("hold 1 0 1");
            device.Execute("wait 3");
            var built = device.Execute("look");
            Assert.Contains($"text Coins: {Scenes.StartCoins - Scenes.Site1Cost}", built);
            Assert.Contains("text Site1Model: Site1", built);
            Assert.Empty(Host.Errors);
        }
    }
}
