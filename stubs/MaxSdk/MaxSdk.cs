// Stand-in for AppLovin MAX: initializes at once, loads every ad, shows it (displayed, revenue, reward, hidden) through MaxSdkCallbacks, a rewarded one watched and closed on a later frame, and records banners.
using System.Collections.Generic;
using UnityEngine;

public class MaxSdk : MaxSdkBase
{
    private class Banner
    {
        public BannerPosition Position;
        public Color BackgroundColor;
        public bool Shown;
    }

    private static bool _initialized;
    private static bool _hasUserConsent;
    private static string _sdkKey;
    private static readonly HashSet<string> _loadedInterstitials = new HashSet<string>();
    private static readonly HashSet<string> _loadedRewardedAds = new HashSet<string>();
    private static readonly Dictionary<string, Banner> _banners = new Dictionary<string, Banner>();

    #region Initialization

    public static void SetHasUserConsent(bool hasUserConsent) => _hasUserConsent = hasUserConsent;

    public static void SetSdkKey(string sdkKey) => _sdkKey = sdkKey;

    /// <summary>What the game tells the mediation about the player, e.g. its test groups as "key:value" keywords.</summary>
    public static MaxTargetingData TargetingData { get; private set; } = new MaxTargetingData();

    /// <summary>Initializes at once and raises MaxSdkCallbacks.OnSdkInitializedEvent.</summary>
    public static void InitializeSdk()
    {
        _initialized = true;
        Debug.Log($"AppLovin MAX stand-in: initialized (key '{_sdkKey}', consent {_hasUserConsent}, keywords {string.Join(", ", TargetingData.Keywords ?? new string[0])})");
        MaxSdkCallbacks.RaiseSdkInitialized(new SdkConfiguration { IsSuccessfullyInitialized = true });
    }

    public static bool IsInitialized() => _initialized;

    /// <summary>A fresh player: not initialized, nothing loaded, no one listening.</summary>
    internal static void Reset()
    {
        _initialized = _hasUserConsent = false;
        TargetingData = new MaxTargetingData();
        _loadedInterstitials.Clear();
        _loadedRewardedAds.Clear();
        _banners.Clear();
        foreach (var type in new[] { typeof(MaxSdkCallbacks), typeof(MaxSdkCallbacks.Interstitial), typeof(MaxSdkCallbacks.Rewarded) })
        foreach (var field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic))
            if (typeof(System.Delegate).IsAssignableFrom(field.FieldType)) field.SetValue(null, null);
    }

    #endregion

    #region Interstitials

    public static void LoadInterstitial(string adUnitIdentifier)
    {
        _loadedInterstitials.Add(adUnitIdentifier);
        MaxSdkCallbacks.Interstitial.RaiseLoaded(adUnitIdentifier, new AdInfo(adUnitIdentifier, null));
    }

    public static bool IsInterstitialReady(string adUnitIdentifier) => _loadedInterstitials.Contains(adUnitIdentifier);

    /// <summary>Shows a loaded interstitial and closes it at once; one not loaded fails to display.</summary>
    public static void ShowInterstitial(string adUnitIdentifier, string placement = null, string customData = null)
    {
        var adInfo = new AdInfo(adUnitIdentifier, placement);
        if (!_loadedInterstitials.Remove(adUnitIdentifier))
        {
            MaxSdkCallbacks.Interstitial.RaiseDisplayFailed(adUnitIdentifier, new ErrorInfo(ErrorCode.FullscreenAdNotReady, "Ad not ready"), adInfo);
            return;
        }
        Debug.Log($"AppLovin MAX stand-in: interstitial {adUnitIdentifier} shown");
        MaxSdkCallbacks.Interstitial.RaiseDisplayed(adUnitIdentifier, adInfo);
        MaxSdkCallbacks.Interstitial.RaiseRevenuePaid(adUnitIdentifier, adInfo);
        MaxSdkCallbacks.Interstitial.RaiseHidden(adUnitIdentifier, adInfo);
    }

    #endregion

    #region Rewarded ads

    public static void LoadRewardedAd(string adUnitIdentifier)
    {
        _loadedRewardedAds.Add(adUnitIdentifier);
        MaxSdkCallbacks.Rewarded.RaiseLoaded(adUnitIdentifier, new AdInfo(adUnitIdentifier, null));
    }

    public static bool IsRewardedAdReady(string adUnitIdentifier) => _loadedRewardedAds.Contains(adUnitIdentifier);

    /// <summary>Shows a loaded rewarded ad; on the next frame it is watched to its end: it grants the reward, then closes. One not
    /// loaded fails to display.</summary>
    public static void ShowRewardedAd(string adUnitIdentifier, string placement = null, string customData = null)
    {
        var adInfo = new AdInfo(adUnitIdentifier, placement);
        if (!_loadedRewardedAds.Remove(adUnitIdentifier))
        {
            MaxSdkCallbacks.Rewarded.RaiseDisplayFailed(adUnitIdentifier, new ErrorInfo(ErrorCode.FullscreenAdNotReady, "Ad not ready"), adInfo);
            return;
        }
        Debug.Log($"AppLovin MAX stand-in: rewarded ad {adUnitIdentifier} shown");
        MaxSdkCallbacks.Rewarded.RaiseDisplayed(adUnitIdentifier, adInfo);
        MaxSdkCallbacks.Rewarded.RaiseRevenuePaid(adUnitIdentifier, adInfo);
        NextFrame(() =>
        {
            MaxSdkCallbacks.Rewarded.RaiseReceivedReward(adUnitIdentifier, new Reward { Label = "", Amount = 0 }, adInfo);
            MaxSdkCallbacks.Rewarded.RaiseHidden(adUnitIdentifier, adInfo);
        });
    }

    #endregion

    #region Runner

    /// <summary>The hidden "~MaxSdk" object whose coroutines report what the device reports on a later frame.</summary>
    private class Runner : MonoBehaviour { }

    private static Runner _runner;

    /// <summary>Makes the runner on first use, and again once Host.Reset has destroyed it (dropping the old world's reports).</summary>
    private static void NextFrame(System.Action report)
    {
        if (_runner == null)
        {
            var go = new GameObject("~MaxSdk");
            Object.DontDestroyOnLoad(go);
            _runner = go.AddComponent<Runner>();
        }
        _runner.StartCoroutine(AfterAFrame(report));
    }

    private static System.Collections.IEnumerator AfterAFrame(System.Action report)
    {
        yield return null;
        report();
    }

    #endregion

    #region Banners

    public static void CreateBanner(string adUnitIdentifier, BannerPosition bannerPosition) =>
        _banners[adUnitIdentifier] = new Banner { Position = bannerPosition, BackgroundColor = Color.clear };

    public static void SetBannerBackgroundColor(string adUnitIdentifier, Color color)
    {
        if (_banners.TryGetValue(adUnitIdentifier, out var banner)) banner.BackgroundColor = color;
    }

    public static void ShowBanner(string adUnitIdentifier) => SetBannerShown(adUnitIdentifier, true);

    public static void HideBanner(string adUnitIdentifier) => SetBannerShown(adUnitIdentifier, false);

    /// <summary>Stand-in only, for tests: whether the banner is created and shown.</summary>
    public static bool IsBannerShown(string adUnitIdentifier) => _banners.TryGetValue(adUnitIdentifier, out var banner) && banner.Shown;

    private static void SetBannerShown(string adUnitIdentifier, bool shown)
    {
        if (!_banners.TryGetValue(adUnitIdentifier, out var banner))
        {
            Debug.LogWarning($"AppLovin MAX stand-in: banner {adUnitIdentifier} was not created");
            return;
        }
        banner.Shown = shown;
        Debug.Log($"AppLovin MAX stand-in: banner {adUnitIdentifier} {(shown ? "shown" : "hidden")} at {banner.Position}");
    }

    #endregion
}

public class MaxTargetingData
{
    public string[] Keywords;
}
