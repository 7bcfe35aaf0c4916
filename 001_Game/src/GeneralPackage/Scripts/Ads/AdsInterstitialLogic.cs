/*
 * Drives interstitial ads through the MAX SDK callbacks and the mediator. Init registers the
 * callbacks and loads the first ad once the SDK is initialized. A show request passes through a
 * static cooldown, a static in-progress flag, a pending in-app review and the mediator's readiness
 * before it asks the mediator to show. StartInterstitial then shows the real ad or a simulated
 * window, and either path ends in InterstitialComplete, which clears the flag. Load failures retry
 * with growing delays, and each closed ad triggers the next load.
 */
using System;
using System.Collections;
using GeneralPackage.Scripts.Ads.UI;
using GeneralPackage.Scripts.AB;
using GeneralPackage.Scripts.UI;
using AnalyticsPackage.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    public class AdsInterstitialLogic
    {
        #region Private fields

        /// <summary>
        /// When set, StartInterstitial reports a real-type request as completed and schedules a
        /// reload instead of showing anything.
        /// </summary>
        public static bool IsDisableTemporarily = false;

        /// <summary>
        /// Cooldown end as DateTime.ToBinary of a local time, static so every instance shares it;
        /// ClearSession sets it to 0.
        /// </summary>
        private static long _nextTime;
        /// <summary>
        /// Count of consecutive load failures for this instance, used for the retry delay and reset
        /// on a successful load.
        /// </summary>
        private int _retryAttempt;

        private FakeInterstitialUI _fakeWindow;

        /// <summary>
        /// Set when a show is handed to the mediator and cleared in InterstitialComplete; while
        /// set, new attempts return early.
        /// </summary>
        private static bool _isDuringTryShowing = false;
        #endregion

        #region Properties
        
        public static long NextTime => _nextTime;
        private static bool MediatorInterstitialReady => Mediator.Ads.IsInterstitialAdReady();
        /// <summary>
        /// A pending in-app review counts as loaded because show attempts display it in place of an
        /// ad.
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
            // Registering callbacks before SDK initialization would be premature, so the work is
            // deferred.
            if (AdsController.Instance.IsSdkInitialized)
            {
                InitializeInterstitialAds();
            }
            else
            {
                // The SDK is not ready yet, so callback registration waits until AdsController raises
                // Initialized.
                AdsController.Initialized += InitOnSdkInitializedEvent;
            }
        }

        public void InitOnSdkInitializedEvent()
        {
            // The handler unsubscribes itself first so that a later Initialized event does not
            // register every callback a second time.
            AdsController.Initialized -= InitOnSdkInitializedEvent;
            InitializeInterstitialAds();
        }

        #endregion

        #region Main functional
        
        // показать рекламу, если она доступна
        public void ShowInterstitialIfPossible(Action onSuccessfully, string place)
        {
            // For a new player the cooldown restarts just before the check below, so with a
            // positive wait time that check rejects the show.
            if (SaveManager.IsNewPlayer)
            {
                ResetInterstitialTime();
            }
            
            TryInterstitialIfPossible(onSuccessfully, place);
        }

        public static void ResetInterstitialTime(long addSeconds = -1)
        {
            // -1 means to use the mediator's wait time; any other value, including 0, is used as
            // given.
            if (addSeconds == -1)
            {
                addSeconds = Mediator.Ads.GetInterstitialWaitTime();
            }
            
            // The cooldown end is the current time plus the wait in milliseconds. For example, a
            // 30 second wait adds 30000 ms. The milliseconds are added to the date, not to its
            // binary form, whose unit is 100 ns.
            _nextTime = TimeUtils.Now.LocalDateTime.AddMilliseconds(TimeUtils.GetMillisecondsFromSeconds(addSeconds)).ToBinary();
            ReportInterstitialCooldown(addSeconds);
        }

        /// <summary>
        /// A new start of the player begins without a cooldown and with no show in progress.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ClearSession()
        {
            // Static fields can outlive a play session when domain reload is off, and
            // SubsystemRegistration runs before the first scene loads.
            _nextTime = 0;
            _isDuringTryShowing = false;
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
            // Revenue events only feed analytics and do not change the show flow.
            MaxSdkCallbacks.Interstitial.OnAdRevenuePaidEvent += OnInterstitialRevenuePaidEvent;

            // The mediator starts interstitials through this logic, and the first ad is loaded
            // here, since a show attempt only loads once one was ready.
            Mediator.Ads.OnStartInterstitial += StartInterstitial;
            LoadInterstitial();
        }
        
        private static void MediatorShowInterstitial()
        {
            // The flag is raised before the show call, so a second attempt made during the show
            // returns early.
            _isDuringTryShowing = true;
            Mediator.Ads.ShowInterstitial();
        }

        private void TryInterstitialIfPossible(Action onSuccessfully = null, string place = null)
        {
            // The cooldown is checked first, so neither a review nor an ad is shown before
            // _nextTime has passed.
            if (TimeUtils.IsNowAfterDate(_nextTime) == false)
            {
                Debug.Log("AD - TryInterstitialIfPossible - Not passed InterstitialWaitTime");
                return;
            }
            
            if (_isDuringTryShowing)
            {
                return;
            }

            // The review takes the place of the ad for this attempt; the cooldown is not restarted
            // here.
            if (InAppReview.IsAnyReviewExists)
            {
                InAppReview.Show();
                return;
            }

            if (MediatorInterstitialReady == false)
            {
                Debug.Log("AD - TryInterstitialIfPossible - Mediator Interstitial Not Ready");
                return;
            }

            
            // запускаем рекламу интерстишл только тогда, когда загружены объекты 
            if (IsInterstitialLoaded)
            {
                Debug.Log("AD - META_TRY - IS_INTERSTITIAL_LOADED - SHOW AD $$$");
                // The request goes to the mediator as the Meta type; the mediator's
                // OnStartInterstitial event is handled by StartInterstitial.
                Mediator.Ads.ShowInterstitialOfType(AdsData.AdsTypes.Meta, false, onSuccessfully, place);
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
            // Only the three real types are intercepted; the Fake type falls through to the normal
            // switch below.
            if(AdsInterstitialLogic.IsDisableTemporarily)
                switch (adsData.Type)
                {
                    case AdsData.AdsTypes.Meta:
                    case AdsData.AdsTypes.Google:
                    case AdsData.AdsTypes.AppLovin:
                        AdsController.Analytics.OnInterstitialComplete(AdsController.WorkMediatorPlatform, AdsData.FormatInterstitial);
                        // The reload runs 0.1 s later as a coroutine on the AdsController
                        // instance, since this class has no MonoBehaviour of its own.
                        AdsController.Instance.StartCoroutine(LoadInterstitialWithDelay(0.1f));

                        return;
                }
            
            switch (adsData.Type)
            {
                case AdsData.AdsTypes.Meta:
                case AdsData.AdsTypes.Google:
                case AdsData.AdsTypes.AppLovin:
                    // A real show needs the interstitial format and a ready mediator ad; any other
                    // case marks the data as Error and falls back to the simulated window.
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
            // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the load waits until
            // time runs again.
            yield return new WaitForSeconds(delay);
            LoadInterstitial();
        }

        // загрузка рекламы
        private void LoadInterstitial()
        {
            // The load is reported to analytics before the request is made.
            AdsController.Analytics.OnInterstitialLoad(AdsController.WorkMediatorPlatform, AdsData.FormatInterstitial);
            Mediator.Ads.LoadInterstitial();
        }


        // завершение просмотра рекламы
        private void InterstitialComplete()
        {
            AdsController.Analytics.OnInterstitialComplete(AdsController.WorkMediatorPlatform, AdsData.FormatInterstitial);
            
            // The flag is cleared before the mediator is told, so a show started from the
            // mediator's completion is not rejected.
            _isDuringTryShowing = false;
            Mediator.Ads.CompleteInterstitial();
        }

        private void StartFakeAds()
        {
            // A FakeDelay of zero or less completes at once without opening a window.
            if (Mediator.Ads.FakeDelay <= 0)
            {
                InterstitialComplete();
                return;
            }

            // The window destroys itself when it closes, and a destroyed Unity object compares
            // equal to null, so a fresh window is created after each close.
            if (_fakeWindow == null)
            {
                _fakeWindow = UIFactory.Instance.CreateFakeInterstitialWindow();
            }
            
            _fakeWindow.Init();
            // InterstitialComplete runs once, either when the delay ends or when the close button
            // is pressed.
            _fakeWindow.ShowForSeconds(Mediator.Ads.FakeDelay, InterstitialComplete);
        }

        #endregion

        #region Event Handle

        private void OnInterstitialLoadedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnInterstitialSuccessLoaded(adUnitId);

            // Reset retry attempt
            _retryAttempt = 0;
        }

        private void OnInterstitialFailedEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo)
        {
            AdsController.Analytics.OnInterstitialFailLoaded(errorInfo);
            
            // Interstitial ad failed to load 
            // We recommend retrying with exponentially higher delays up to a maximum delay (in this case 64 seconds)
            _retryAttempt++;
            // Worked delays: failures 1 to 6 wait 2, 4, 8, 16, 32 and 64 s, and every later
            // failure stays at 2^6 = 64 s.
            var retryDelay = Math.Pow(2, Mathf.Min(6, _retryAttempt));

            AdsController.Instance.StartCoroutine(LoadInterstitialWithDelay((float) retryDelay));
        }

        private void OnInterstitialFailedToDisplayEvent(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo)
        {
            // A display failure is recorded for analytics with both the ad info and the error
            // info.
            AdsController.Analytics.CacheData(adInfo, errorInfo);
        }
        
        private void OnInterstitialDismissedEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnInterstitialDismissed();
            // The shown ad is over: the show flag is cleared and the next one is loaded.
            InterstitialComplete();
            LoadInterstitial();
        }

        private void OnInterstitialRevenuePaidEvent(string adUnitId, MaxSdkBase.AdInfo adInfo)
        {
            AdsController.Analytics.OnInterstitialRevenuePaidEvent(
                "AppLovin",
                adInfo
            );
            
            AdsData adsData = null;
            
            if (FeatureManager.IsFeatureEnabled(GeneralFeatures.NEW_ADS_ANALYTICS))
            {
                adsData = new AdsData(AdsData.AdsTypes.AppLovin);
                adsData.Format = AdsData.AdsFormats.INTERSTITIAL;
                adsData.Status = AdsData.AdsStatus.Success;
                adsData.MediationAdapter = adInfo.NetworkName;
                adsData.AdUnitAdId = adUnitId;
                adsData.Revenue = adInfo.Revenue;
                
                AdsController.Analytics.OnMaxSdkAdRevenuePaidEvent(AdsController.IncTryCounterAfterEvent(adUnitId), AdsData.FormatInterstitial, adsData, adInfo);
            }
            
            // With the feature on, the object already sent above is reused. Otherwise a new one is
            // built with the same fields, so the counter update always receives fully filled data.
            adsData ??= new AdsData(AdsData.AdsTypes.AppLovin);
            adsData.Format = AdsData.AdsFormats.INTERSTITIAL;
            adsData.Status = AdsData.AdsStatus.Success;
            adsData.MediationAdapter = adInfo.NetworkName;
            adsData.AdUnitAdId = adUnitId;
            adsData.Revenue = adInfo.Revenue;

            // The counter is updated with a time of 0.
            UpdateInterstitialAdsCounterAnalytics(adsData, 0);
        }

        #endregion

        #region Static

        private static void UpdateInterstitialAdsCounterAnalytics(AdsData adsData, long time)
        {
            AdsController.Analytics.UpdateInterstitialAdsCounter(adsData, time);
        }

        /// <summary>
        /// Sends the cooldown event to analytics every time the cooldown is reset.
        /// </summary>
        private static void ReportInterstitialCooldown(long waitSeconds)
        {
            // The report carries the server date string, the server seconds, the wait in seconds,
            // the next interstitial type and whether the tutorial is running.
            ProxyAnalytics.SendInterstitialCooldown(
            // Целая дата (используется для TOP retention, LTV, etc)
                TimeUtils.GetCurrentServerDateTime().ToString(TimeUtils.STYLE_ANALYTICS_DATETIME),
                TimeUtils.GetCurrentServerDateTimeSecond().ToString(),
                waitSeconds.ToString(),
            // Falls back to AppLovin when TryPickNextInterstitialType returns false.
                (Mediator.Ads.TryPickNextInterstitialType() ? Mediator.Ads.NextInterstitialType : AdsData.AdsTypes.AppLovin).ToString(),
                SaveManager.GameState.TutorialState.IsTutorial);
        }

        #endregion
    }
}
