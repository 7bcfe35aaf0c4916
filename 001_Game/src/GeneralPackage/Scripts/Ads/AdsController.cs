using GeneralPackage.Scripts.Analytic;
using GeneralPackage.Scripts.Common.Purchases;
using GeneralPackage.Scripts.Common.Singleton;
using System;
using FenneLin.PaymentRetainment;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
	public class AdsController : Singleton<AdsController>
	{
		private static AdsData _adsData = new AdsData();

		public AdsBannerLogic AdsBannerLogic;
		public AdsInterstitialLogic AdsInterstitialLogic;
		public AdsRewardedLogic AdsRewardedLogic;

		public Action OnAdsDisable;

		public static string RewardedAdUnitId => DynamicConfigManager.AssetPid.RewardedId;
		public static string InterstitialAdUnitId => DynamicConfigManager.AssetPid.InterstitialId;
		public static string BannerAdUnitId => DynamicConfigManager.AssetPid.BannerId;

		public static bool DisableAds { get; set; }

		public void Init()
		{
			InitSDK();
		}

		private void InitSDK()
		{
			MaxSdkCallbacks.OnSdkInitializedEvent += OnSdkInitialized;

			MaxSdk.SetHasUserConsent(AppLovinApi.HasUserConsent());

			MaxSdk.SetSdkKey(DynamicConfigManager.AssetPid.MaxKey);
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

		private void OnDestroy()
		{
			MaxSdkCallbacks.OnSdkInitializedEvent -= OnSdkInitialized;
		}

		private void OnSdkInitialized(MaxSdkBase.SdkConfiguration sdkConfiguration)
		{
			AppLovinApi.AppLovinSetAttributesAndRequest();

			new AdsInterstitialLogic().Init();
			new AdsRewardedLogic().Init();
			new AdsBannerLogic().Init();
		}
	}

	public class AdsData
	{
		// Analytics
		public string Place;
		public string Source;
		public string ItemId;

		public double Value;
		public Action OnSuccessfully;

		public void Clear()
		{
			Place = null;
			Source = null;
			ItemId = null;
		}
	}
}
