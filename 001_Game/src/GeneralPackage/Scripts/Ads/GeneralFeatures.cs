namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Features that can be switched on in the ads settings.
    /// </summary>
    public enum GeneralFeatures
    {
        /// <summary>
        /// Also sends each paid ad impression to the revenue event with its try counter.
        /// </summary>
        NEW_ADS_ANALYTICS
    }
}
