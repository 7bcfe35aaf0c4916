/*
 * ScriptableObject, created from the Game menu, holding ad configuration: a debug switch, the SDK
 * key, per-platform ad unit ids, interstitial timings, condition lists for each ad kind, an
 * analytics source name, enabled features and shop chest data.
 */
using System.Collections.Generic;
using GeneralPackage.Scripts.Common;
using MapManagerPackage.Scripts.Conditions;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    [CreateAssetMenu(fileName = "AdsSettingsAsset", menuName = "Game/AdsSettingsAsset", order = 45)]
    public class AdsSettingsAsset : ScriptableObject
    {
        public bool DebugAdsDisable;

        [Header("AppLovinMax settings")]
        [Multiline]
        public string ApplovinSDKKey;

        /// <summary>
        /// Each of the three ad formats, rewarded, interstitial and banner, has its own unit id for
        /// iOS and for Android.
        /// </summary>
        [Header("Keys")]
        public string IOS_RewardedAdUnitId;
        public string IOS_InterstitialAdUnitId;
        public string IOS_BannerAdUnitId;
        public string Android_RewardedAdUnitId;
        public string Android_InterstitialAdUnitId;
        public string Android_BannerAdUnitId;

        [Header("Interstitial")]
        public long StartCooldownInterstitialAdsFirstTime;
        public long StartCooldownInterstitialAds;
        public long InterstitialAdsReloadTime;
        public float DelayInterstitialAdsAfterCall;
        public float TimeIdleToCallInterstitial;
        public long TimeAfterLastRVToShowInterstitial;

        /// <summary>
        /// SerializeReference lets each list entry be any ConditionData subclass, stored with its
        /// own fields.
        /// </summary>
        [SerializeReference]
        public List<ConditionData> ConditionsInterstitialAds;

        [Header("Rewarded")]
        [SerializeReference]
        public List<ConditionData> ConditionsRewardedAds;

        [Header("Banner")]
        public bool DisableBanners;

        [SerializeReference]
        public List<ConditionData> ConditionsBannerAds;

        [Header("Analytics")]
        public string SpaceAdsButtonSource;

        /// <summary>
        /// Features switched on; FeatureManager reads this list.
        /// </summary>
        [Header("Features")]
        public List<GeneralFeatures> EnabledFeatures;

        [Header("Shop Chest")]
        public ShopChestData ShopChestData;
    }
}
