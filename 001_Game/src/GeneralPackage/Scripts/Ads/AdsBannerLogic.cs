using GeneralPackage.Scripts.Analytic;
using GeneralPackage.Scripts.Common.Extensions;
using TMPro;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
	public class AdsBannerLogic
	{
		public static bool IsDisableTemporarily;

		public static bool IsBannerShowing { get; private set; } = false;

		private static bool IsPossible
		{
			get
			{
				var analyticsManager = AnalyticManager.I;
				var chapter = ChapterManager.CurrentChapter();
				return !string.IsNullOrEmpty(AdsController.BannerAdUnitId) &&
				       (analyticsManager.LevelSucceededCount >= DynamicConfigManager.MainConfig.LevelCountForUnlockIntervalAd ||
				        (chapter != null && chapter.IndexByOrder >= DynamicConfigManager.MainConfig.MinChapterUnlockIntervalAd));
			}
		}

		public void Init()
		{
			LevelMainController.OnLevelCompleted += InitOnSdkInitializedEvent;
		}

		public void InitOnSdkInitializedEvent()
		{
			LevelMainController.OnLevelCompleted -= InitOnSdkInitializedEvent;
			if (!MaxSdk.IsInitialized())
			{
				AdsController.Instance.OnAdsDisable += InitializeBannerAds;
				return;
			}
			InitializeBannerAds();
		}

		public static void TryShowBanner()
		{
			if (IsBannerShowing || !IsPossible || DynamicConfigManager.AssetNoAds.IfNull().IsUIAllowed() || IsDisableTemporarily)
				return;

			if (AdsController.DisableAds)
				return;

			MaxSdk.ShowBanner(AdsController.BannerAdUnitId);
			$"AppLovin ads - show banner ".ConsoleLog();
			IsBannerShowing = true;
		}
		public static void HideBanner()
		{
			if (!IsBannerShowing)
				return;

			MaxSdk.HideBanner(AdsController.BannerAdUnitId);
			$"AppLovin ads - hide banner ".ConsoleLog();
			IsBannerShowing = false;

			AdsController.Instance.OnAdsDisable -= InitializeBannerAds;
		}

		private static void InitializeBannerAds()
		{
			MaxSdk.CreateBanner(AdsController.BannerAdUnitId, MaxSdkBase.BannerPosition.BottomLeft);
			$"AppLovin ads - banner created".ConsoleLog();
			MaxSdk.SetBannerBackgroundColor(AdsController.BannerAdUnitId, Color.black);
			$"AppLovin ads - banner background color changed".ConsoleLog();

			TryShowBanner();
		}

		public static void OnConditionUpdated()
		{
			if (IsPossible)
				TryShowBanner();
		}

		public void Clear()
		{
		}
	}
}
