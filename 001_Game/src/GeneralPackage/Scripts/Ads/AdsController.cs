/*
 * Starts the MAX SDK with consent, key and A/B keywords, then builds the interstitial, rewarded
 * and banner logics once the SDK reports it is initialized, and raises Initialized. Per-platform
 * ad unit ids come from the general ads settings, with iOS ids on iPhone and Android ids
 * everywhere else. Static members hold shared ad state: the current AdsData, per-unit counters and
 * analytics. AdsData describes one ad request and its result for reporting.
 */
using GeneralPackage.Scripts.AB;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using MapManagerPackage.Scripts.Conditions;
using GeneralPackage.Scripts.Common.Singleton;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
	public class AdsController : Singleton<AdsController>
	{
		/// <summary>
		/// Shared by every caller; SetAdsData swaps the whole object instead of copying its fields.
		/// </summary>
		private static AdsData _adsData = new AdsData();
		/// <summary>
		/// Keyed by ad unit id and kept only in memory for the session.
		/// </summary>
		private static readonly Dictionary<string, int> _tryCounters = new Dictionary<string, int>();

		public AdsBannerLogic AdsBannerLogic;
		public AdsInterstitialLogic AdsInterstitialLogic;
		public AdsRewardedLogic AdsRewardedLogic;

		public Action OnAdsDisable;
		/// <summary>
		/// Raised once the ad SDK has initialized and the ad logics are set up.
		/// </summary>
		public static Action Initialized;

		/// <summary>
		/// The mediation platform the ads are loaded from.
		/// </summary>
		public const string WorkMediatorPlatform = "AppLovin";

		public static AdsAnalytics Analytics { get; } = new AdsAnalytics();

		private static AdsSettingsAsset Settings => GeneralSettings.Instance.AdsSettings;
		/// <summary>
		/// Any platform that is not the iPhone player, the editor included, resolves to the Android
		/// unit ids below.
		/// </summary>
		private static bool IsIos => Application.platform == RuntimePlatform.IPhonePlayer;

		public static string RewardedAdUnitId => IsIos ? Settings.IOS_RewardedAdUnitId : Settings.Android_RewardedAdUnitId;
		public static string InterstitialAdUnitId => IsIos ? Settings.IOS_InterstitialAdUnitId : Settings.Android_InterstitialAdUnitId;
		public static string BannerAdUnitId => IsIos ? Settings.IOS_BannerAdUnitId : Settings.Android_BannerAdUnitId;

		public bool IsSdkInitialized => MaxSdk.IsInitialized();

		public static bool DisableAds { get; set; }

		public void Init()
		{
			InitSDK();
		}

		private void InitSDK()
		{
			// The callback is subscribed before InitializeSdk so that an early initialized event
			// still reaches OnSdkInitialized.
			MaxSdkCallbacks.OnSdkInitializedEvent += OnSdkInitialized;

			// Consent and the SDK key are set before InitializeSdk runs.
			MaxSdk.SetHasUserConsent(SaveManager.GameState.GeneralState.IsGDPRAccepted);

			MaxSdk.SetSdkKey(Settings.ApplovinSDKKey);
			// The player's test groups, picked once and kept in the save, go to the mediation as keywords.
			MaxSdk.TargetingData.Keywords = new[]
			{
				$"{ABManager.MaxSdkKeywordABGroupKey}:{ABManager.GetOrCreateMaxSdkKeywordABGroup()}",
				$"{ABManager.MaxSdkKeywordADGroupKey}:{ABManager.GetOrCreateMaxSdkKeywordADGroup()}",
			};
			MaxSdk.InitializeSdk();
		}

		public static AdsData GetAdsData()
		{
			return _adsData;
		}

		public static void SetAdsData(AdsData adsData)
		{
			_adsData = adsData;
		}

		/// <summary>
		/// Counts the paid impressions of an ad unit and returns the new count.
		/// </summary>
		public static int IncTryCounterAfterEvent(string adUnitId)
		{
			// A unit not seen yet leaves count at 0, so its first call stores and returns 1 and
			// its second returns 2.
			_tryCounters.TryGetValue(adUnitId, out int count);
			_tryCounters[adUnitId] = ++count;
			return count;
		}

		/// <summary>
		/// A subscriber that stays not ready until the rewarded video is watched; completing it
		/// runs onSuccessfully.
		/// </summary>
		public static ConditionSubscriber CreateConditions(Action onSuccessfully)
		{
			return new ConditionSubscriber().AddAction(onSuccessfully);
		}

		/// <summary>
		/// Starts timing the requested rewarded video for its completion report.
		/// </summary>
		public static void StartRewardedTimer()
		{
			Analytics.StartRewardedTimer();
		}

		private void OnDestroy()
		{
			MaxSdkCallbacks.OnSdkInitializedEvent -= OnSdkInitialized;
			// The banner logic exists only after the SDK has initialized, hence the null check.
			AdsBannerLogic?.Clear();
		}

		private void OnSdkInitialized(MaxSdkBase.SdkConfiguration sdkConfiguration)
		{
			// The logics are kept in the public fields, so callers reach them through the instance.
			AdsInterstitialLogic = new AdsInterstitialLogic();
			AdsInterstitialLogic.Init();
			AdsRewardedLogic = new AdsRewardedLogic();
			AdsRewardedLogic.Init();
			AdsBannerLogic = new AdsBannerLogic();
			AdsBannerLogic.Init();

			// Raised last so that listeners find all three logics already set up.
			Initialized?.Invoke();
		}
	}

	public class AdsData
	{
		public const string FormatInterstitial = "interstitial";
		public const string FormatRewardedVideo = "rewarded_video";

		/// <summary>
		/// Ad networks an ad can come from; Fake is the simulated window shown when none is loaded.
		/// </summary>
		public enum AdsTypes
		{
			AppLovin,
			Meta,
			Google,
			Fake
		}

		public enum AdsFormats
		{
			INTERSTITIAL,
			REWARDED_VIDEO,
			BANNER
		}

		public enum AdsStatus
		{
			Success,
			Error
		}

		// Analytics
		public string Place;
		public string Source;
		public string ItemId;

		public double Value;
		public Action OnSuccessfully;

		// One shown ad
		public AdsTypes Type;
		public AdsFormats Format;
		public AdsStatus Status;
		public string MediationAdapter;
		public string AdUnitAdId;
		public double Revenue;

		public AdsData()
		{
		}

		public AdsData(AdsTypes type)
		{
			Type = type;
		}

		/// <summary>
		/// Only the reporting context is reset; Value, OnSuccessfully and the fields of the shown
		/// ad keep their values.
		/// </summary>
		public void Clear()
		{
			Place = null;
			Source = null;
			ItemId = null;
		}
	}
}
