namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Entry point to the ad mediation network the game works with.
    /// </summary>
    public static class Mediator
    {
        public static AdsMediator Ads { get; } = new AdsMediator();
    }
}
