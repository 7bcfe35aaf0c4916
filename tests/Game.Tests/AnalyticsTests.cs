/*
 * Checks what the game records for analytics across launches. This covers the play-time funnel and
 * total play time, the A/B test groups passed to MaxSdk as targeting keywords, the kill, death and
 * rewarded-video statistics with their Amplitude user properties, and the AdditionalDebugManager
 * loggers. Tests restart the game with Host.Quit and Launch.Again between checks to see that
 * values come back from the save and are not counted again on each launch.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AmplitudeNS;
using AnalyticsPackage.Scripts;
using GeneralPackage;
using GeneralPackage.Buildings.Main.Scripts;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AnalyticsTests
    {
        [Fact]
        public void PlayTimeIsCountedEachSecondSavedOnQuitAndItsFunnelReachesTheAnalytics()
        {
            var device = Launch.NewGame();
            device.Execute("wait 65");
            // Captured before Host.Quit; after 65 seconds they must include the funnel steps for
            // 1, 3, 5, 15, 30 and 60 seconds, in that order.
            var events = AmplitudeService.Events.Select(e => e.Name).ToList();
            Host.Quit();

            Assert.Contains("tutorial_step", events);
            Assert.Equal(new[] { 1, 3, 5, 15, 30, 60 }.Select(s => $"TimeFunnel_{s}sec_FINISHED"),
                events.Where(e => e.StartsWith("TimeFunnel")));
            Launch.Again();
            // The 65 seconds saved on quit come back after the relaunch; the range from 62 to 67
            // allows a few seconds either way.
            Assert.InRange(SaveManager.GameState.StatisticState.GetTotalPlayTime(), 62, 67);

            // The thresholds sent are not sent again, and past the last one it is sent once, not each second.
            SaveManager.GameState.StatisticState.SetTotalPlayTime(6 * 60 * 60);
            Host.Quit();
            Launch.Again().Execute("wait 16");
            Assert.Equal(new[] { 180, 300, 600, 1800, 3600, 10800, 21600 }.Select(s => $"TimeFunnel_{s}sec_FINISHED"),
                AmplitudeService.Events.Select(e => e.Name).Where(e => e.StartsWith("TimeFunnel")));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheTestGroupsArePickedOnceAndComeFromTheSaveAfterwards()
        {
            Launch.NewGame();
            var ab = SaveManager.GameState.ABState;
            Assert.Contains(ab.MaxSdkKeywordABGroup, new[] { "A", "B" });
            Assert.Contains(ab.MaxSdkKeywordADGroup, new[] { "applovin_v20", "test_new_ad2" });
            Assert.Equal(new[] { $"ab_group:{ab.MaxSdkKeywordABGroup}", $"ad_group:{ab.MaxSdkKeywordADGroup}" },
                MaxSdk.TargetingData.Keywords);

            // The start picks the same groups each time, so the save is given the others to tell them apart.
            ab.MaxSdkKeywordABGroup = ab.MaxSdkKeywordABGroup == "A" ? "B" : "A";
            ab.MaxSdkKeywordADGroup = ab.MaxSdkKeywordADGroup == "applovin_v20" ? "test_new_ad2" : "applovin_v20";
            var keywords = new[] { $"ab_group:{ab.MaxSdkKeywordABGroup}", $"ad_group:{ab.MaxSdkKeywordADGroup}" };
            SaveManager.Save();
            Launch.Again();
            Assert.Equal(keywords, MaxSdk.TargetingData.Keywords);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void KillsDeathsAndAdsAreCountedOncePerEventAndNotPerLaunch()
        {
            var device = Launch.NewGame();
            Host.Quit();
            Launch.Again();
            var statistic = SaveManager.GameState.StatisticState;
            // A fresh game that is quit and relaunched must show zero kills, deaths, rewarded
            // interstitial views and payments, so a launch by itself counts nothing.
            Assert.Equal(0, statistic.GetPlayerSideKills() + statistic.GetPlayerSideDeaths() + statistic.GetInterstitialViewedRewarded() + statistic.GetPaymentsCount());

            device = Launch.NewGame();
            device.Execute("hold 0 -1 0.5");
            device.Execute("wait 2");
            var player = Object.FindObjectOfType<Player>();
            // After moving and waiting 2 seconds, damage of 100 to the player's data plus one
            // rewarded video must leave exactly one kill, one death and one rewarded view.
            DamageManager.Damage(null, player.Data, 100, null, false);
            AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(() => { }, "test", "tests", InventoryManager.CoinId, 1);
            Host.Step();
            statistic = SaveManager.GameState.StatisticState;
            Assert.Equal((1, 1, 1), (statistic.GetPlayerSideKills(), statistic.GetPlayerSideDeaths(), statistic.GetInterstitialViewedRewarded()));
            // The rewarded video goes to its own history, not the interstitials'.
            Assert.Single(AmplitudeService.GetUserProperty<List<object>>(ProxyAnalytics.RewardedViewed));
            Assert.Null(AmplitudeService.GetUserProperty(ProxyAnalytics.InterstitialViewed));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheAdditionalLoggersWriteOnlyWhenAdditionalDebuggingIsOn()
        {
            Launch.NewGame();
            var output = Debug.Output;
            var log = new StringWriter();
            // Debug.Output and IsAdditionalDebugging are static, so the finally block restores
            // both even when a log call throws.
            Debug.Output = log;
            try
            {
                AdditionalDebugManager.Log("off");
                GeneralSettings.Instance.IsAdditionalDebugging = true;
                AdditionalDebugManager.Log("on");
                AdditionalDebugManager.Log(() => "built");
            }
            finally
            {
                GeneralSettings.Instance.IsAdditionalDebugging = false;
                Debug.Output = output;
            }
            // "off" was logged while debugging was off and is missing, and the lambda overload's
            // text appears once debugging is on. Carriage returns are removed so that Windows line
            // endings compare equal.
            Assert.Equal("on\nbuilt\n", log.ToString().Replace("\r", ""));
        }
    }
}
