namespace GeneralPackage.Scripts.Ads
{
    public partial class AdsRewardedLogic
    {
        /// <summary>
        /// Whether the mediator has a rewarded video loaded and ready to show.
        /// </summary>
        private static bool IsMediatorRewardedReady => Mediator.Ads.IsRewardedAdReady();
    }
}
