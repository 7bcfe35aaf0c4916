using System;
using AnalyticsPackage.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Reports the ad lifecycle: logs each step, counts shown ads and their revenue, and sends
    /// completed ads to the analytics and the player's statistics.
    /// </summary>
    public class AdsAnalytics
    {
        private DateTime _rewardedStartTime;
        private DateTime _interstitialStartTime;
        private string _interstitialPlace;

        public int InterstitialAdsCount { get; private set; }
        public int RewardedAdsCount { get; private set; }
        public double Revenue { get; private set; }
        /// <summary>
        /// The failure of the last ad that could not be displayed, kept by CacheData.
        /// </summary>
        public MaxSdkBase.ErrorInfo LastErrorInfo { get; private set; }
        public MaxSdkBase.AdInfo LastErrorAdInfo { get; private set; }

        #region Interstitial

        /// <summary>
        /// Marks when and where the interstitial starts, for its completion report.
        /// </summary>
        public void StartInterstitialTimer(string place)
        {
            _interstitialStartTime = DateTime.Now;
            _interstitialPlace = place;
        }

        public void OnInterstitialLoad(string platform, string format)
        {
            Log($"{platform} {format} load requested");
        }

        public void OnInterstitialSuccessLoaded(string adUnitId)
        {
            Log($"interstitial {adUnitId} loaded");
        }

        public void OnInterstitialFailLoaded(MaxSdkBase.ErrorInfo errorInfo)
        {
            Log($"interstitial failed to load: {errorInfo?.Code} {errorInfo?.Message}");
        }

        public void OnInterstitialDismissed()
        {
            Log("interstitial dismissed");
        }

        public void OnInterstitialComplete(string platform, string format)
        {
            var time = (long)(DateTime.Now - _interstitialStartTime).TotalSeconds;
            Log($"{platform} {format} complete after {time} s");

            ProxyAnalytics.InterstitialComplete(_interstitialPlace, time);

            if (StatisticController.IsAwake)
                StatisticController.Instance.SetInterstitialViewedProperty();
        }

        public void OnInterstitialRevenuePaidEvent(string network, MaxSdkBase.AdInfo adInfo)
        {
            Log($"interstitial revenue {adInfo.Revenue} paid by {network} ({adInfo.NetworkName})");
        }

        public void UpdateInterstitialAdsCounter(AdsData adsData, long time)
        {
            InterstitialAdsCount++;
            Revenue += adsData.Revenue;
            Log($"interstitials shown: {InterstitialAdsCount}, revenue {Revenue}, time {time}");
        }

        #endregion

        #region Rewarded

        /// <summary>
        /// Marks when the rewarded video was asked for, for its completion report.
        /// </summary>
        public void StartRewardedTimer()
        {
            _rewardedStartTime = DateTime.Now;
        }

        public void OnRewardedLoad(string platform)
        {
            Log($"{platform} rewarded load requested");
        }

        public void OnRewardedSuccessLoaded(string adUnitId)
        {
            Log($"rewarded {adUnitId} loaded");
        }

        public void OnRewardedFailLoaded(MaxSdkBase.ErrorInfo errorInfo)
        {
            Log($"rewarded failed to load: {errorInfo?.Code} {errorInfo?.Message}");
        }

        public void OnRewardedDisplayed(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            Log($"rewarded {adUnitId} displayed at {adInfo?.Placement}");
        }

        public void OnRewardedClicked(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            Log($"rewarded {adUnitId} clicked at {adInfo?.Placement}");
        }

        public void OnRewardedDismissed()
        {
            Log("rewarded dismissed");
        }

        /// <summary>
        /// Reports the watched video with the place, source and item of the current ad data.
        /// </summary>
        public void OnRewardedComplete()
        {
            var adsData = AdsController.GetAdsData();
            var time = (long)(DateTime.Now - _rewardedStartTime).TotalSeconds;
            Log($"rewarded complete at {adsData.Place} after {time} s");

            ProxyAnalytics.RewardedVideoComplete(adsData.Place, time, adsData.Source, adsData.ItemId, adsData.Value);

            if (StatisticController.IsAwake)
                StatisticController.Instance.SetRewardedViewedProperty();
        }

        public void OnRewardedRevenuePaidEvent(string network, MaxSdkBase.AdInfo adInfo)
        {
            Log($"rewarded revenue {adInfo.Revenue} paid by {network} ({adInfo.NetworkName})");
        }

        public void UpdateRewardedAdsCounter(AdsData adsData, long time)
        {
            RewardedAdsCount++;
            Revenue += adsData.Revenue;
            Log($"rewarded shown: {RewardedAdsCount}, revenue {Revenue}, time {time}");
        }

        #endregion

        /// <summary>
        /// Keeps the failure of the last ad that could not be displayed.
        /// </summary>
        public void CacheData(MaxSdkBase.AdInfo adInfo, MaxSdkBase.ErrorInfo errorInfo)
        {
            LastErrorAdInfo = adInfo;
            LastErrorInfo = errorInfo;
            Log($"{adInfo?.AdUnitIdentifier} failed to display: {errorInfo?.Code} {errorInfo?.Message}");
        }

        /// <summary>
        /// Reports one paid impression with its try counter.
        /// </summary>
        public void OnMaxSdkAdRevenuePaidEvent(int tryCounter, string format, AdsData adsData, MaxSdkBase.AdInfo adInfo)
        {
            Log($"{format} impression #{tryCounter} of {adsData.AdUnitAdId} by {adsData.MediationAdapter}: {adsData.Revenue} ({adsData.Status})");
        }

        private static void Log(string message)
        {
            Debug.Log($"ADS analytics - {message}");
        }
    }
}
