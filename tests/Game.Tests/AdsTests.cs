/*
 * Drives the ad features end to end through a launched game. Each test starts one with
 * Launch.NewGame or Launch.Again, then acts through AdsController, AdsChestController or the
 * device's text commands (look, tap, wait, hold). It checks the outcome in reward callbacks,
 * inventory counts, analytics counters, the banner state and the look listing. Host.Step and the
 * device's waits move game time forward, so timed offers and cooldowns are tested by waiting past
 * them. Every test ends by asserting that nothing was logged as an error.
 */
using AmplitudeNS;
using GeneralPackage;
using GeneralPackage.Scripts.Ads;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Inventory;
using Start;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AdsTests
    {
        [Fact]
        public void RewardedVideoGrantsItsRewardAndTheNextOneLoadsAfterIt()
        {
            Launch.NewGame();
            var ads = AdsController.Instance;
            Assert.True(ads.IsSdkInitialized);
            Assert.True(AdsRewardedLogic.IsRewardedVideoReady);

            var rewards = 0;
            ads.AdsRewardedLogic.ActivateWithRewardedVideo(() => rewards++, "test", "tests", InventoryManager.CoinId, 10);
            // The reward callback has not run yet: it fires only after one Host.Step, and then
            // exactly once.
            Assert.Equal(0, rewards);
            Host.Step();
            Assert.Equal(1, rewards);
            // Watching consumes the loaded video, and 0.5 seconds of Host.Run are enough for the
            // next one to be ready.
            Assert.False(AdsRewardedLogic.IsRewardedVideoReady);
            // Its complete time is the seconds it was watched, a frame here.
            var completed = Assert.Single(AmplitudeService.Events, e => e.Name == "rewarded_video_completed");
            Assert.InRange(System.Convert.ToInt64(completed.Properties["complete_time"]), 0, 1);

            Host.Run(0.5f);
            Assert.True(AdsRewardedLogic.IsRewardedVideoReady);
            ads.AdsRewardedLogic.ActivateWithRewardedVideo(() => rewards++, "test", "tests", InventoryManager.CoinId, 10);
            Host.Step();
            Assert.Equal(2, rewards);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AnAdChestsButtonGivesItsRewardAndAChestLeftUnwatchedWaitsOutItsCooldown()
        {
            var device = Launch.NewGame();
            var chests = AdsChestController.Instance;
            // Nothing in the game offers a chest yet, so the test offers it as the game would.
            chests.TryShowGemChest(Gems(5));
            Assert.Contains("button GemChestButton", device.Execute("look"));

            device.Execute("tap GemChestButton");
            // The offer of 5 gems leaves 10 in the inventory after the tap, and the button goes
            // away once used.
            Assert.Equal(10, InventoryManager.GetItemCount(InventoryManager.GemId));
            Assert.DoesNotContain("GemChestButton", device.Execute("look"));

            chests.TryShowGemChest(Gems(5));
            // Offered again and left for 31 seconds, the chest is gone, and a new offer during its
            // cooldown shows nothing.
            device.Execute("wait 31");
            Assert.DoesNotContain("GemChestButton", device.Execute("look"));
            chests.TryShowGemChest(Gems(5));
            Assert.DoesNotContain("GemChestButton", device.Execute("look"));
            // After 60 more seconds, 91 since the unwatched offer, the cooldown is over and an
            // offer shows the button again.
            device.Execute("wait 60");
            chests.TryShowGemChest(Gems(5));
            Assert.Contains("button GemChestButton", device.Execute("look"));
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void AfterItsTimeAnInterstitialFollowsItsCountdownButNotInAPlayersFirstSession()
        {
            // Read before launching, so each check compares against what earlier launches already
            // counted.
            var shown = AdsController.Analytics.InterstitialAdsCount;
            var device = Launch.NewGame();
            // In a new player's first session, twice the idle time plus 5 seconds passes without
            // any interstitial.
            device.Execute($"wait {2 * Scenes.InterstitialIdleTime + 5}");
            Assert.Equal(shown, AdsController.Analytics.InterstitialAdsCount);

            device = Launch.Again();
            device.Execute($"wait {Scenes.InterstitialIdleTime + 5}");
            // In the second session, the idle time plus 5 seconds brings up the countdown text,
            // and within 16 more seconds one interstitial is shown.
            Assert.Contains("text InterstitialTimer: ", device.Execute("look"));
            Assert.Equal(shown, AdsController.Analytics.InterstitialAdsCount);
            device.Execute("wait 16");
            Assert.Equal(shown + 1, AdsController.Analytics.InterstitialAdsCount);

            // A rewarded video watched puts the session's own call off by its time again, while the player moves.
            AdsController.Instance.AdsRewardedLogic.ActivateWithRewardedVideo(() => { }, "test", "tests", InventoryManager.CoinId, 1);
            Host.Step();
            device.Execute($"hold 0.01 0 {Scenes.InterstitialSessionTime - 10}");
            Assert.Equal(shown + 1, AdsController.Analytics.InterstitialAdsCount);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void ABuffOfferLeftUnwatchedGoesAfterItsTimeAndComesBackAfterTheCooldownAndWatchedGivesItsBuff()
        {
            var device = Launch.NewGame();
            device.Execute("tap TutorialCloseButton");
            // The offer appears only once BuffOfferCooldown has passed after the tutorial closes.
            // It stays for BuffOfferTime, then waits another cooldown before coming back.
            device.Execute($"wait {Scenes.BuffOfferCooldown + 1}");
            Assert.Contains("button AdsBuffButton", device.Execute("look"));
            device.Execute($"wait {Scenes.BuffOfferTime}");
            Assert.DoesNotContain("AdsBuffButton", device.Execute("look"));
            device.Execute($"wait {Scenes.BuffOfferCooldown}");
            Assert.Contains("button AdsBuffButton", device.Execute("look"));
            device.Execute("tap AdsBuffButton");
            device.Execute("wait 1");
            var watched = device.Execute("look");
            Assert.DoesNotContain("AdsBuffButton", watched);
            Assert.Contains("unit Drone(Clone) Player", watched);
            Assert.Empty(Host.Errors);
        }

        [Fact]
        public void TheBannerShowsOnceTheAdsStartUnlessTheGameSaysAdsAreOff()
        {
            Launch.NewGame();
            Assert.True(MaxSdk.IsBannerShown(AdsController.BannerAdUnitId));

            // With ads turned off in the save, and the save written before the relaunch, the
            // banner stays hidden on the next start.
            SaveManager.GameState.GeneralState.IsAdsDisabled = true;
            SaveManager.Save();
            Launch.Again();
            Assert.False(MaxSdk.IsBannerShown(AdsController.BannerAdUnitId));
            Assert.Empty(Host.Errors);
        }

        private static ItemInstance Gems(double count) =>
            new ItemInstance { ItemAsset = GeneralSettings.Instance.GemAsset, Count = count };
    }
}
