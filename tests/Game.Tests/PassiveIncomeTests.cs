/*
 * Tests passive income. Built sites add income each second to a pending total shown as IncomeText,
 * and walking onto the income point moves that total into the coins. Collection fires
 * OnIncomeCollected once per visit, and the point can collect again only after
 * ShowPassiveIncomeInterval has passed away from it.
 */
using System.Globalization;
using System.Text.RegularExpressions;
using GeneralPackage;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Controllers;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class PassiveIncomeTests
    {
        /// <summary>
        /// Reads the number after "text NAME: " in a look output, parsed with the invariant culture
        /// so the decimal separator is always '.'.
        /// </summary>
        private static double Number(string screen, string text) =>
            double.Parse(Regex.Match(screen, $@"text {text}: ([\d.]+)").Groups[1].Value, CultureInfo.InvariantCulture);

        [Fact]
        public void WhatABuildingEarnsIsShownAtTheIncomePointAndCollectedThere()
        {
            var device = Launch.NewGame(finishTutorial: true);
            Assert.Contains("text IncomeText: 0", device.Execute("look"));

            // Site1 stands and earns its income each second.
            BuffsTests.WalkTo(device, Scenes.Site1Position);
            device.Execute("wait 2");
            device.Execute("wait 10");
            var earned = device.Execute("look");
            // The wide range, 8 to 13 seconds' worth of Site1Income, allows for when earning
            // begins within the twelve seconds waited.
            Assert.InRange(Number(earned, "IncomeText"), 8 * Scenes.Site1Income, 13 * Scenes.Site1Income);

            var collected = 0;
            PassiveIncomeController.Instance.OnIncomeCollected += item => collected++;
            BuffsTests.WalkTo(device, Scenes.IncomePointPosition);
            var after = device.Execute("look");
            Assert.Equal(1, collected);
            // Collecting moves at least the shown income into the coins, and the pending figure
            // restarts with up to two seconds of new earnings allowed.
            Assert.True(Number(after, "Coins") >= Number(earned, "Coins") + Number(earned, "IncomeText"));
            Assert.InRange(Number(after, "IncomeText"), 0, 2 * Scenes.Site1Income);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheIncomePointCollectsOnlyOnceItsTriggerShowsAgainAfterItsWait()
        {
            var device = Launch.NewGame(finishTutorial: true);
            var collected = 0;
            PassiveIncomeController.Instance.OnIncomeCollected += item => collected++;
            // An income of one coin per second means there is always something pending at the
            // first visit.
            PassiveIncomeController.Instance.AddIncomePerSecond(new GeneralPackage.Scripts.Inventory.ItemInstance { ItemAsset = GeneralSettings.Instance.CoinAsset, Count = 1 });

            var aside = Scenes.IncomePointPosition + new Vector3(0, 0, 3);
            BuffsTests.WalkTo(device, Scenes.IncomePointPosition);
            Assert.Equal(1, collected);
            BuffsTests.WalkTo(device, aside);
            // Stepping off and straight back collects nothing, because the point must wait its
            // interval first.
            BuffsTests.WalkTo(device, Scenes.IncomePointPosition);
            Assert.Equal(1, collected);

            BuffsTests.WalkTo(device, aside);
            device.Execute($"wait {GeneralSettings.Instance.ShowPassiveIncomeInterval}");
            BuffsTests.WalkTo(device, Scenes.IncomePointPosition);
            Assert.Equal(2, collected);
            Assert.Empty(Host.Errors);
        }
    }
}
