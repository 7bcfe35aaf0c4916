// Stand-in for AppLovin MAX's callbacks: the static events the game subscribes to, raised by the stand-in MaxSdk.
using System;

public static class MaxSdkCallbacks
{
    public static event Action<MaxSdkBase.SdkConfiguration> OnSdkInitializedEvent;

    internal static void RaiseSdkInitialized(MaxSdkBase.SdkConfiguration configuration) => OnSdkInitializedEvent?.Invoke(configuration);

    public static class Interstitial
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;

        internal static void RaiseLoaded(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdLoadedEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseDisplayed(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdDisplayedEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseDisplayFailed(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo) =>
            OnAdDisplayFailedEvent?.Invoke(adUnitId, errorInfo, adInfo);
        internal static void RaiseHidden(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdHiddenEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseRevenuePaid(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdRevenuePaidEvent?.Invoke(adUnitId, adInfo);
    }

    public static class Rewarded
    {
        public static event Action<string, MaxSdkBase.AdInfo> OnAdLoadedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo> OnAdLoadFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdDisplayedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdClickedEvent;
        public static event Action<string, MaxSdkBase.ErrorInfo, MaxSdkBase.AdInfo> OnAdDisplayFailedEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdHiddenEvent;
        public static event Action<string, MaxSdkBase.Reward, MaxSdkBase.AdInfo> OnAdReceivedRewardEvent;
        public static event Action<string, MaxSdkBase.AdInfo> OnAdRevenuePaidEvent;

        internal static void RaiseLoaded(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdLoadedEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseDisplayed(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdDisplayedEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseDisplayFailed(string adUnitId, MaxSdkBase.ErrorInfo errorInfo, MaxSdkBase.AdInfo adInfo) =>
            OnAdDisplayFailedEvent?.Invoke(adUnitId, errorInfo, adInfo);
        internal static void RaiseReceivedReward(string adUnitId, MaxSdkBase.Reward reward, MaxSdkBase.AdInfo adInfo) =>
            OnAdReceivedRewardEvent?.Invoke(adUnitId, reward, adInfo);
        internal static void RaiseHidden(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdHiddenEvent?.Invoke(adUnitId, adInfo);
        internal static void RaiseRevenuePaid(string adUnitId, MaxSdkBase.AdInfo adInfo) => OnAdRevenuePaidEvent?.Invoke(adUnitId, adInfo);
    }
}
