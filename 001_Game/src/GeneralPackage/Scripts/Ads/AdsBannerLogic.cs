/*
 * Shows a bottom banner ad through the MAX SDK once the SDK is up, the ad settings allow it and
 * the player has not turned ads off. Init subscribes to condition updates and creates the banner,
 * or defers creation to the controller's OnAdsDisable event when the SDK is not yet initialized.
 * TryShowBanner and HideBanner share the static IsBannerShowing flag, so repeated show or hide
 * calls do nothing. Clear undoes both subscriptions and hides the banner.
 */
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using GeneralPackage.Scripts.Common.Extensions;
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
				// Banners unlock once the banner conditions of the ads settings are all met.
				var adsSettings = GeneralSettings.Instance.AdsSettings;
				return !string.IsNullOrEmpty(AdsController.BannerAdUnitId) &&
				       !adsSettings.DisableBanners &&
				       (adsSettings.ConditionsBannerAds == null || adsSettings.ConditionsBannerAds.IsAllCompleted());
			}
		}

		public void Init()
		{
			// Re-checked whenever a condition's inputs change, so the banner appears once unlocked.
			ConditionManager.OnConditionUpdated += OnConditionUpdated;
			InitOnSdkInitializedEvent();
		}

		public void InitOnSdkInitializedEvent()
		{
			if (!MaxSdk.IsInitialized())
			{
				AdsController.Instance.OnAdsDisable += InitializeBannerAds;
				return;
			}
			InitializeBannerAds();
		}

		public static void TryShowBanner()
		{
			// Every gate must pass: nothing already showing, a unit id set with banners allowed
			// and unlocked, no ads or banner opt-out in the save, and no temporary disable.
			if (IsBannerShowing || !IsPossible || SaveManager.GameState.GeneralState.IsAdsDisabled || SaveManager.GameState.GeneralState.IsBannerAdsDisabled || IsDisableTemporarily)
				return;

			if (AdsController.DisableAds)
				return;

			MaxSdk.ShowBanner(AdsController.BannerAdUnitId);
			$"AppLovin ads - show banner ".ConsoleLog();
			// Set only after ShowBanner, so later calls return early instead of showing the banner
			// again.
			IsBannerShowing = true;
		}
		public static void HideBanner()
		{
			if (!IsBannerShowing)
				return;

			MaxSdk.HideBanner(AdsController.BannerAdUnitId);
			$"AppLovin ads - hide banner ".ConsoleLog();
			IsBannerShowing = false;

			// Hiding also drops the deferred creation handler, so a later OnAdsDisable does not
			// create and show the banner again.
			AdsController.Instance.OnAdsDisable -= InitializeBannerAds;
		}

		private static void InitializeBannerAds()
		{
			// The banner must be created for this unit id before ShowBanner can display it;
			// TryShowBanner then shows it right away if every gate passes.
			MaxSdk.CreateBanner(AdsController.BannerAdUnitId, MaxSdkBase.BannerPosition.BottomLeft);
			$"AppLovin ads - banner created".ConsoleLog();
			MaxSdk.SetBannerBackgroundColor(AdsController.BannerAdUnitId, Color.black);
			$"AppLovin ads - banner background color changed".ConsoleLog();

			TryShowBanner();
		}

		public static void OnConditionUpdated()
		{
			// TryShowBanner checks IsPossible again along with the save flags, so this check only
			// avoids the other lookups while banners are still locked.
			if (IsPossible)
				TryShowBanner();
		}

		/// <summary>
		/// Drops what Init subscribed and takes the banner down.
		/// </summary>
		public void Clear()
		{
			ConditionManager.OnConditionUpdated -= OnConditionUpdated;
			AdsController.Instance.OnAdsDisable -= InitializeBannerAds;
			HideBanner();
		}
	}
}
