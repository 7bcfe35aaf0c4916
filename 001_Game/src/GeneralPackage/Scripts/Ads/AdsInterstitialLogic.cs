using GameAnalyticsSDK;
using System;
using System.Collections;
using GeneralPackage.Scripts.Ads.UI;
using GeneralPackage.Scripts.AB;
using Tools;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    public class AdsInterstitialLogic
    {
        #region Private fields

        public static bool IsDisableTemporarily = false;

        /// <summary>
        /// Static, so every instance shares one cooldown. TryInterstitialIfPossible checks it with
        /// TimeUtils.IsNowAfterDate.
        /// </summary>
        private static long _nextTime;
        private int _retryAttempt;

        private FakeInterstitialUI _fakeWindow;

        /// <summary>
        /// Set only when a mediator show starts and cleared only in InterstitialComplete. While it
        /// is set, further show attempts return early.
        /// </summary>
        private static bool _isDuringTryShowing = false;
        #endregion

        #region Properties
        
        public static long NextTime => _nextTime;
        private static bool MediatorInterstitialReady => Mediator.Ads.IsInterstitialAdReady();
        /// <summary>
        /// A pending in-app review counts as loaded, so the review prompt can take the ad's slot.
        /// </summary>
        private static bool IsInterstitialLoaded => MediatorInterstitialReady || InAppReview.IsAnyReviewExists;
        public static bool IsInterstitialPossible => IsInterstitialLoaded;

        #endregion

        //**************************
        // Инициализация
        //**************************

        #region Initialization & Loading
        
        public void Init()
        {
            if (AdsManager.Instance.IsSdkInitialized)
            {
                InitializeInterstitialAds();
            }
            else
            {
                // The SDK is not ready yet, so callback registration waits until AdsManager raises
                // Initialized.
                AdsManager.Initialized += InitOnSdkInitializedEvent;
            }
        }

        public void InitOnSdkInitializedEvent()
        {
            // Unsubscribe first so that a repeated Initialized event does not attach the MAX
            // callbacks a second time and double every report.
            AdsManager.Initialized -= InitOnSdkInitializedEvent;
            InitializeInterstitialAds();
        }

        #endregion

        #region Main functional
        
        // показать рекламу, если она доступна
        public void ShowInterstitialIfPossible(Action onSuccessfully, string place)
        {
            // For a new player the cooldown restarts on every call, so an ad can only pass once
            // the full wait has run from the latest attempt.
            if (SaveManager.IsNewPlayer)
            {
                ResetInterstitialTime();
            }
            
            TryInterstitialIfPossible(onSuccessfully, place);
        }

        public static void ResetInterstitialTime(long addSeconds = -1)
        {
            // -1 means "use the mediator's configured wait". Any other value, including 0, is used
            // as given.
            if (addSeconds == -1)
            {
                addSeconds = Mediator.Ads.GetInterstitialWaitTime();
            }
            
            // The cooldown end is the current time plus the wait in milliseconds. For example, a
            // 30 second wait adds 30000.
            _nextTime = DateTime.Now.ToBinary() + TimeUtils.GetMillisecondsFromSeconds(addSeconds);
            ReportInterstitialCooldown();
        }

        #endregion


        //**************************
        // Логика показа интерстишл
        //**************************

        #region Interstitial Ads

        private void InitializeInterstitialAds()
        {
            // Attach callbacks
            MaxSdkCallbacks.Interstitial.OnAdLoadedEvent += OnInterstitialLoadedEvent;
            MaxSdkCallbacks.Interstitial.OnAdLoadFailedEvent += OnInterstitialFailedEvent;
            MaxSdkCallbacks.Interstitial.OnAdDisplayFailedEvent += OnInterstitialFailedToDisplayEvent;
            MaxSdkCallbacks.Interstitial.OnAdHiddenEvent += OnInterstitialDismissedEvent;
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += OnInterstitialRevenuePaidEvent;
        }
        
        private static void MediatorShowInterstitial()
        {
            _isDuringTryShowing = true;
            Mediator.Ads.ShowInterstitial();
        }

        private void TryInterstitialIfPossible(Action onSuccessfully = null, string place = null)
        {
            // The checks run in a fixed order: cooldown, show already in progress, pending review,
            // mediator readiness. Because the review check comes before readiness, a review is
            // shown even when no ad is loaded.
            if (TimeUtils.IsNowAfterDate(_nextTime) == false)
            {
                GameDebug.Log("AD - TryInterstitialIfPossible - Not passed InterstitialWaitTime");
                return;
            }
            
            if (_isDuringTryShowing)
            {
                return;
            }

            if (InAppReview.IsAnyReviewExists)
            {
                InAppReview.Show();
                return;
            }

            if (MediatorInterstitialReady == false)
            {
                GameDebug.Log("AD - TryInterstitialIfPossible - Mediator Interstitial Not Ready");
                return;
            }

            
            // запускаем рекламу интерстишл только тогда, когда загружены объекты 
            if (IsInterstitialLoaded)
            {
                GameDebug.Log("AD - META_TRY - IS_INTERSTITIAL_LOADED - SHOW AD $$$");
                Mediator.Ads.ShowRandomInterstitial(AdsData.AdsTypes.Meta, false, onSuccessfully, place);
            }
            // иначе, грузим рекламу
            else
            {
                LoadInterstitial();
            }
        }

        #endregion



        #region Base

        // показываем рекламу, после того как загружены объекты
        private void StartInterstitial(AdsData adsData)
        {
            // While temporarily disabled, network types are reported as complete without being
            // shown, and a reload is queued after 0.1 s. The Fake type falls through to normal
            // handling.
            if(AdsInterstitialLogic.IsDisableTemporarily)
                switch (adsData.Type)
                {
                    case AdsData.AdsTypes.Meta:
                    case AdsData.AdsTypes.Google:
                    case AdsData.AdsTypes.AppLovin:
                        AdsManager.Analytics.OnInterstitialComplete(AdsManager.WorkMediatorPlatform, AdsData.FormatInterstitial);
                        AdsManager.Instance.StartCoroutine(LoadInterstitialWithDelay(0.1f));

                        return;
                }
            
            switch (adsData.Type)
            {
                case AdsData.AdsTypes.Meta:
                case AdsData.AdsTypes.Google:
                case AdsData.AdsTypes.AppLovin:
                    if (adsData.Format == AdsData.AdsFormats.INTERSTITIAL)
                    {
                        if (MediatorInterstitialReady)
                        {
                            MediatorShowInterstitial();
                            return;
                        }
                    }

                    adsData.Status = AdsData.AdsStatus.Error;
                    StartFakeAds();
                    break;
                case AdsData.AdsTypes.Fake:
                    StartFakeAds();
                    break;
            }
        }

        // функция задержки перед перезагрузкой рекламы
        private IEnumerator LoadInterstitialWithDelay(float delay)
        {
            yield return new WaitForSeconds(delay);
            LoadInterstitial();
        }

        // загрузка рекламы
        private void LoadInterstitial()
        {
            AdsManager.Analytics.OnInterstitialLoad(AdsManager.WorkMediatorPlatform, AdsData.FormatInterstitial);
            Mediator.Ads.LoadInterstitial();
        }


        // завершение просмотра рекламы
        private void InterstitialComplete()
        {
            AdsManager.Analytics.OnInterstitialComplete(AdsManager.WorkMediatorPlatform, AdsData.FormatInterstitial);
            
            _isDuringTryShowing = false;
        }

        private void StartFakeAds()
        {
            if (Mediator.Ads.FakeDelay <= 0)
            {
                InterstitialComplete();
                return;
            }

            if (_fakeWindow == null)
            {
                _fakeWindow = AGame.Instance.PopupManager.LoadFakeAdAsWorld();
            }
            
            _fakeWindow.Init();
            _fakeWindow.ShowForSeconds(Mediator.Ads.FakeDelay, InterstitialComplete);
        }

        #endregion

        #region Event Handle

        private void OnInterstitialLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsManager.Analytics.OnInterstitialSuccessLoaded(adUnitId);

            // Reset retry attempt
            _retryAttempt = 0;
        }

        private void OnInterstitialFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
            AdsManager.Analytics.OnInterstitialFailLoaded(errorInfo);
            
            // Interstitial ad failed to load 
            // We recommend retrying with exponentially higher delays up to a maximum delay (in this case 64 seconds)
            _retryAttempt++;
            // Consecutive failures wait 2, 4, 8, 16, 32 and then 64 seconds. The delay stays at 64
            // from the sixth failure on, until a successful load resets the counter.
            var retryDelay = Math.Pow(2, Mathf.Min(6, _retryAttempt));

            AdsManager.Instance.StartCoroutine(LoadInterstitialWithDelay((float) retryDelay));
        }

        private void OnInterstitialFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            AdsManager.Analytics.CacheData(adInfo, errorInfo);
        }
        
        private void OnInterstitialDismissedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsManager.Analytics.OnInterstitialDismissed();
        }

        private void OnInterstitialRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsManager.Analytics.OnInterstitialRevenuePaidEvent(
                "AppLovin",
                adInfo
            );
            
            // With NEW_ADS_ANALYTICS on, this object is built and sent to the revenue event first.
            // Otherwise a fresh one is built below.
            AdsData adsData = null;
            
            if (FeatureManager.IsFeatureEnabled(GeneralFeatures.NEW_ADS_ANALYTICS))
            {
                adsData = new AdsData(AdsData.AdsTypes.AppLovin);
                adsData.Format = AdsData.AdsFormats.INTERSTITIAL;
                adsData.Status = AdsData.AdsStatus.Success;
                adsData.MediationAdapter = adInfo.NetworkName;
                adsData.AdUnitAdId = adUnitId;
                adsData.Revenue = adInfo.Revenue;
                
                AdsManager.Analytics.OnMaxSdkAdRevenuePaidEvent(AdsManager.IncTryCounterAfterEvent(adUnitId), AdsData.FormatInterstitial, adsData, adInfo);
            }
            
            // The fields are set again on both paths, so the counter always receives the same
            // values.
            adsData ??= new AdsData(AdsData.AdsTypes.AppLovin);
            adsData.Format = AdsData.AdsFormats.INTERSTITIAL;
            adsData.Status = AdsData.AdsStatus.Success;
            adsData.MediationAdapter = adInfo.NetworkName;
            adsData.AdUnitAdId = adUnitId;
            adsData.Revenue = adInfo.Revenue;

            UpdateInterstitialAdsCounterAnalytics(adsData, 0);
        }

        #endregion

        #region Static

        private static void UpdateInterstitialAdsCounterAnalytics(AdsData adsData, long time)
        {
            AdsManager.Analytics.UpdateInterstitialAdsCounter(adsData, time);
        }

        /// <summary>
        /// Sends the cooldown event to AppsFlyer every time the cooldown is reset.
        /// </summary>
        private static void ReportInterstitialCooldown()
        {
            AppsFlyerQuery eventData = new AppsFlyerQuery
            {
                eventType = AnalyticsFlyerEvents.INTERSTITIAL_COOLDOWN
            };

            // Целая дата (используется для TOP retention, LTV, etc)
            eventData.data["c_time"] = TimeUtils.GetCurrentServerDateTime().ToString(TimeUtils.STYLE_ANALYTICS_DATETIME);
            eventData.data["s_time"] = TimeUtils.GetCurrentServerDateTimeSecond().ToString();
            // InterstitialTime is divided by 1000 in whole numbers. For example, 45000 is reported
            // as "45".
            eventData.data["i_time"] = (ParamsManager.InterstitialTime.Value / 1000).ToString();
            // Falls back to AppLovin when UpdateCooldownAds returns false.
            eventData.data["ad_type"] = (Mediator.Ads.UpdateCooldownAds()?Mediator.Ads.CooldownAds:AdsData.AdsTypes.AppLovin).ToString();
            // During the tutorial this reports the current stage ID. Otherwise it reports the
            // session's tutorial step.
            eventData.data["step_tutorial"] = TutorialManager.Instance.IsTutorial?TutorialManager.Instance.CurrentStage.ID.ToString():ParamsManager.StepTutorialSession.ToString();
            
            AnalyticsManager.SendEvent(eventData);
        }

        #endregion
    }
}
