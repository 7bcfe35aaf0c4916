using System;
using GeneralPackage.Scripts.Common;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Talks to AppLovin MAX with the ad unit ids of the ads settings: loads and shows
    /// interstitials and rewarded videos, and falls back to the simulated windows of the ad
    /// logics when no real ad is loaded.
    /// </summary>
    public class AdsMediator
    {
        private Action _onInterstitialSuccessfully;

        /// <summary>
        /// Raised to start an interstitial of the given network type; the interstitial logic
        /// decides between the real ad and the simulated one.
        /// </summary>
        public Action<AdsData> OnStartInterstitial;
        /// <summary>
        /// Raised when a rewarded video is asked for but none is loaded and the simulated one may
        /// stand for it.
        /// </summary>
        public Action OnShowFakeRewardedVideo;

        /// <summary>
        /// The network type chosen for the next interstitial by TryPickNextInterstitialType.
        /// </summary>
        public AdsData.AdsTypes NextInterstitialType { get; private set; } = AdsData.AdsTypes.AppLovin;

        /// <summary>
        /// Seconds the simulated interstitial stays open; 0 or less skips it.
        /// </summary>
        public float FakeDelay => Settings != null ? Settings.DelayInterstitialAdsAfterCall : 0;

        private static AdsSettingsAsset Settings => GeneralSettings.Instance?.AdsSettings;

        #region Interstitial

        public bool IsInterstitialAdReady()
        {
            return MaxSdk.IsInitialized() && MaxSdk.IsInterstitialReady(AdsController.InterstitialAdUnitId);
        }

        /// <summary>
        /// Seconds to wait before the next interstitial: the first-time cooldown for a new player,
        /// the usual cooldown otherwise.
        /// </summary>
        public long GetInterstitialWaitTime()
        {
            if (Settings == null)
                return 0;

            return SaveManager.IsNewPlayer
                ? Settings.StartCooldownInterstitialAdsFirstTime
                : Settings.StartCooldownInterstitialAds;
        }

        public void LoadInterstitial()
        {
            MaxSdk.LoadInterstitial(AdsController.InterstitialAdUnitId);
        }

        public void ShowInterstitial()
        {
            MaxSdk.ShowInterstitial(AdsController.InterstitialAdUnitId);
        }

        /// <summary>
        /// Starts an interstitial of the given type; onSuccessfully runs once it is over.
        /// </summary>
        public void ShowInterstitialOfType(AdsData.AdsTypes type, bool isFake, Action onSuccessfully, string place)
        {
            _onInterstitialSuccessfully = onSuccessfully;

            var adsData = new AdsData(isFake ? AdsData.AdsTypes.Fake : type)
            {
                Format = AdsData.AdsFormats.INTERSTITIAL,
                Place = place
            };

            Debug.Log($"AppLovin ads - show interstitial {adsData.Type} at {place}");
            AdsController.Analytics.StartInterstitialTimer(place);
            OnStartInterstitial?.Invoke(adsData);
        }

        /// <summary>
        /// Runs the callback of the interstitial that just ended, once.
        /// </summary>
        public void CompleteInterstitial()
        {
            var onSuccessfully = _onInterstitialSuccessfully;
            _onInterstitialSuccessfully = null;
            onSuccessfully?.Invoke();
        }

        /// <summary>
        /// Picks the network type for the next interstitial: AppLovin when one is loaded, the
        /// simulated one when it may stand in; false when neither.
        /// </summary>
        public bool TryPickNextInterstitialType()
        {
            if (IsInterstitialAdReady())
            {
                NextInterstitialType = AdsData.AdsTypes.AppLovin;
                return true;
            }

            if (FakeDelay > 0)
            {
                NextInterstitialType = AdsData.AdsTypes.Fake;
                return true;
            }

            return false;
        }

        #endregion

        #region Rewarded

        public bool IsRewardedAdReady()
        {
            return MaxSdk.IsInitialized() && MaxSdk.IsRewardedAdReady(AdsController.RewardedAdUnitId);
        }

        public void LoadRewardedAd()
        {
            MaxSdk.LoadRewardedAd(AdsController.RewardedAdUnitId);
        }

        /// <summary>
        /// Shows the loaded rewarded video; without one, the simulated video is asked for when
        /// withFake is set.
        /// </summary>
        public void ShowRewardedVideo(bool withFake, string placementName)
        {
            if (IsRewardedAdReady())
            {
                MaxSdk.ShowRewardedAd(AdsController.RewardedAdUnitId, placementName);
                return;
            }

            Debug.Log($"AppLovin ads - rewarded video not loaded at {placementName}");

            if (withFake)
                OnShowFakeRewardedVideo?.Invoke();
        }

        #endregion
    }
}
