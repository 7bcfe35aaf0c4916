using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Entry point to the ad mediation network the game works with.
    /// </summary>
    public static class Mediator
    {
        public static AdsMediator Ads { get; } = new AdsMediator();

        /// <summary>
        /// A new start of the player begins with none of the last start's ad logics listening.
        /// </summary>
        [RuntimeInitializeOnLoadMethod(RuntimeInitializeLoadType.SubsystemRegistration)]
        private static void ClearSession()
        {
            Ads.OnStartInterstitial = null;
            Ads.OnShowFakeRewardedVideo = null;
        }
    }
}
