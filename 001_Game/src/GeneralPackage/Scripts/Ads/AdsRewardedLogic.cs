/*
 * Drives rewarded videos through the MAX SDK callbacks and the mediator. A request is refused
 * while an earlier one is still outstanding, is replaced by a pending in-app review, or otherwise
 * registers its success callback in a condition subscriber before the video is shown. The reward
 * callback completes the subscriber; the hide callback starts a cooldown and reloads. When no real
 * video is loaded, the mediator can ask for a simulated window whose buttons lead to the same
 * completion and dismissal steps. Load failures retry with growing delays.
 */
using System;
using System.Collections;
using GeneralPackage.Scripts.Ads.UI;
using MapManagerPackage.Scripts.Conditions;
using GeneralPackage.Scripts.AB;
using GeneralPackage.Scripts.UI;
using AnalyticsPackage.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    public partial class AdsRewardedLogic
    {
        /// <summary>
        /// Count of consecutive load failures, used for the retry delay and reset on a successful
        /// load.
        /// </summary>
        private int _retryAttempt;
        
        /// <summary>
        /// Holds the outstanding request; null when there is none or after a dismissed request has
        /// been dropped.
        /// </summary>
        private ConditionSubscriber _conditionSubscriber;

        private FakeRewardedVideoUI _fakeWindow;

        /// <summary>
        /// Ready when there is no request or the current one reports ready; otherwise new requests
        /// are refused.
        /// </summary>
        public bool IsConditionReady => _conditionSubscriber == null || _conditionSubscriber.IsReady;
        public static bool IsRewardedVideoReady => IsMediatorRewardedReady || InAppReview.IsAnyReviewExists;
        /// <summary>
        /// When the last rewarded video was closed, in Time.realtimeSinceStartup seconds; 0 before one.
        /// </summary>
        public float LastVideoTime { get; private set; }

        //**************************
        // Инициализация
        //**************************

        #region Initialization & Loading

        public void Init()
        {
            if (AdsController.Instance.IsSdkInitialized)
            {
                InitializeRewardedAds();
            }
            else
            {
                // Callbacks are registered only after the SDK has been initialized.
                AdsController.Initialized += InitOnSdkInitializedEvent;
            }
        }

        public void InitOnSdkInitializedEvent()
        {
            // The handler unsubscribes itself first, so the callbacks are registered only once.
            AdsController.Initialized -= InitOnSdkInitializedEvent;

            InitializeRewardedAds();
        }

        #endregion

        #region Main functional

        // функция активации просмотра рекламы
        public void ActivateWithRewardedVideo(Action onSuccessfully,
            string placementName, string source, string itemId, double value, bool withoutConditions = false)
        {
            Debug.Log("<color=lime>ADS - ActivateWithRewardedVideo - " + placementName + " _ " + source + " SOURCE END</color>");
            
            // The review replaces the video, and onSuccessfully is not run for this request.
            if (InAppReview.IsAnyReviewExists)
            {
                InAppReview.Show();
                return;
            }
            
            if (IsConditionReady == false)
            {
                Debug.LogWarning("ADS - ActivateWithRewardedVideo - NO_CONDITION_ERROR _ " + placementName + "_" + source);
                return;
            }
            
            // With withoutConditions the current subscriber is left as it was, and onSuccessfully
            // is not registered anywhere.
            if (withoutConditions == false)
            {
                _conditionSubscriber = AdsController.CreateConditions(onSuccessfully);
            }
            
            ShowRewardedVideo(placementName, source);
            
            // Starts the rewarded video's timer for its completion report.
            AdsController.StartRewardedTimer();
        }

        #endregion

        //**************************
        // Логика показа рекламы
        //**************************

        #region Rewarded Video Ads

        private void InitializeRewardedAds()
        {
            Debug.Log("InitializeRewardedAds MAX");

            // Attach callbacks
            MaxSdkCallbacks.Rewarded.OnAdLoadedEvent += OnRewardedAdLoadedEvent;
            MaxSdkCallbacks.Rewarded.OnAdLoadFailedEvent += OnRewardedAdFailedEvent;
            MaxSdkCallbacks.Rewarded.OnAdDisplayedEvent += OnRewardedAdDisplayedEvent;
            MaxSdkCallbacks.Rewarded.OnAdClickedEvent += OnRewardedAdClickedEvent;
            MaxSdkCallbacks.Rewarded.OnAdDisplayFailedEvent += OnRewardedAdFailedToDisplayEvent;
            MaxSdkCallbacks.Rewarded.OnAdHiddenEvent += OnRewardedAdDismissedEvent;
            MaxSdkCallbacks.Rewarded.OnAdReceivedRewardEvent += OnRewardedAdReceivedRewardEvent;
            MaxSdkCallbacks.Rewarded.OnAdRevenuePaidEvent += OnRewardedAdRevenuePaidEvent;

            // Without a loaded video the mediator asks for the simulated one, and the first video
            // is loaded here, since later loads only follow a failure or a closed video.
            Mediator.Ads.OnShowFakeRewardedVideo += ShowFakeRewardedVideo;
            // The first load is issued here; later loads follow a failure, a display failure or a
            // closed video.
            LoadRewardedAd();
        }

        // загрузка с задержкой
        private void LoadRewardedAdWithDelay(float delay)
        {
            // The coroutine runs on AdsController's instance because this class is not a
            // MonoBehaviour.
            AdsController.Instance.StartCoroutine(LoadRewardedWithDelay(LoadRewardedAd, delay));
        }

        // запрос на загрузку рекламы
        private void LoadRewardedAd()
        {
            AdsController.Analytics.OnRewardedLoad(AdsController.WorkMediatorPlatform);
            Mediator.Ads.LoadRewardedAd();
        }

        // процесс показа рекламы
        private static void ShowRewardedVideo(string placementName, string source)
        {
            Mediator.Ads.ShowRewardedVideo(true, placementName);
            // analytics ShowRewardedVideoRequest
            ProxyAnalytics.RewardedVideoShown(placementName, source, "", 0);            
        }

        // процесс показа фейковой рекламы, если реальная реклама не успела подгрузиться
        private void ShowFakeRewardedVideo()
        {
            // The window destroys itself on either button, and a destroyed Unity object compares
            // equal to null, so a new window is built for each request.
            if (_fakeWindow == null)
            {
                _fakeWindow = UIFactory.Instance.CreateFakeRewardedVideoWindow();
            }

            _fakeWindow.Init();
            // OK leads to the completion step and cancel to the dismissal step, the same ones the
            // real ad callbacks use.
            _fakeWindow.SetContent(RewardedAdComplete, RewardedAdDismiss);
        }
        #endregion
        #region Event Handle

        private void RewardedAdDismiss()
        {
            // Dismissal moves the rewarded cooldown 60000 ms forward, in the same units as the
            // interstitial cooldown (added to the date, not to its binary form).
            ParamsManager.RewardedTime.Value = DateTime.Now.AddMilliseconds(60 * 1000).ToBinary();
            // Real time since startup is used, so the value is unaffected by Time.timeScale.
            LastVideoTime = Time.realtimeSinceStartup;

            // A request closed without its reward is dropped, so the next request is not
            // rejected as outstanding.
            if (_conditionSubscriber is { IsReady: false })
                _conditionSubscriber = null;
        }

        private void RewardedAdComplete()
        {
            // The subscriber stays assigned after completion, so IsConditionReady then depends on
            // its IsReady.
            _conditionSubscriber.Complete();

            // Completion uses a ten times longer cooldown: 60 * 1000 * 10 = 600000 ms.
            ParamsManager.RewardedTime.Value = DateTime.Now.AddMilliseconds(60 * 1000 * 10).ToBinary();
            LastVideoTime = Time.realtimeSinceStartup;
        }

        private void OnRewardedAdLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            Debug.Log("OnRewardedAdLoadedEvent MAX");
            
            AdsController.Analytics.OnRewardedSuccessLoaded(adUnitId);
            _retryAttempt = 0;
        }
  
        private void OnRewardedAdFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
            Debug.Log("OnRewardedAdFailedEvent MAX");
            
            AdsController.Analytics.OnRewardedFailLoaded(errorInfo);
            
            // Rewarded ad failed to load 
            // We recommend retrying with exponentially higher delays up to a maximum delay (in this case 64 seconds).
            _retryAttempt++;
            // Worked delays: failures 1 to 6 wait 2, 4, 8, 16, 32 and 64 s, and later failures
            // stay at 64 s.
            var retryDelay = Math.Pow(2, Mathf.Min(6, _retryAttempt));

            LoadRewardedAdWithDelay((float) retryDelay);
        }

        private void OnRewardedAdDisplayedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnRewardedDisplayed(adUnitId, adInfo);
        }

        private void OnRewardedAdClickedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnRewardedClicked(adUnitId, adInfo);
        }

        private void OnRewardedAdFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.CacheData(adInfo, errorInfo);
            
            // A video that failed to display is replaced by a new load 0.25 s later.
            LoadRewardedAdWithDelay(0.25f);
        }

        private void OnRewardedAdDismissedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnRewardedDismissed();

            // The cooldown and LastVideoTime are updated before the next load is scheduled.
            RewardedAdDismiss();
            
            // The next video is requested 0.25 s after the current one closes.
            LoadRewardedAdWithDelay(0.25f);
        }

        private void OnRewardedAdReceivedRewardEvent(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnRewardedComplete();
            // The watched video completes the request, which runs its onSuccessfully.
            RewardedAdComplete();
        }
        
        private void OnRewardedAdRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnRewardedRevenuePaidEvent(
                "AppLovin",
                adInfo
            );

            AdsData adsData = null;

            if (FeatureManager.IsFeatureEnabled(GeneralFeatures.NEW_ADS_ANALYTICS))
            {
                adsData = new AdsData(AdsData.AdsTypes.AppLovin);
                adsData.Format = AdsData.AdsFormats.REWARDED_VIDEO;
                adsData.Status = AdsData.AdsStatus.Success;
                adsData.MediationAdapter = adInfo.NetworkName;
                adsData.AdUnitAdId = adUnitId;
                adsData.Revenue = adInfo.Revenue;

                AdsController.Analytics.OnMaxSdkAdRevenuePaidEvent(AdsController.IncTryCounterAfterEvent(adUnitId), AdsData.FormatRewardedVideo, adsData, adInfo);
            }
            
            // With the feature on, the object already sent above is reused; otherwise a new one is
            // built, so the counter update always receives the same fields.
            adsData ??= new AdsData(AdsData.AdsTypes.AppLovin);
            adsData.Format = AdsData.AdsFormats.REWARDED_VIDEO;
            adsData.Status = AdsData.AdsStatus.Success;
            adsData.MediationAdapter = adInfo.NetworkName;
            adsData.AdUnitAdId = adUnitId;
            adsData.Revenue = adInfo.Revenue;

            UpdateRewardedAdsCounterAnalytics(adsData, 0);
        }
        
        #endregion

        #region Coroutines
        
        /// <summary>
        /// WaitForSeconds uses scaled time, so with Time.timeScale at 0 the callback waits until
        /// time runs again.
        /// </summary>
        private static IEnumerator LoadRewardedWithDelay(Action callback, float delay)
        {
            yield return new WaitForSeconds(delay);
            callback();
        }

        #endregion

        #region Static

        private static void UpdateRewardedAdsCounterAnalytics(AdsData adsData, long time)
        {
            AdsController.Analytics.UpdateRewardedAdsCounter(adsData, time);
        }
        
        #endregion
    }
}
