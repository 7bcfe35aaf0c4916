using GeneralPackage.Scripts.Common;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// Answers whether a feature is switched on in the ads settings.
    /// </summary>
    public static class FeatureManager
    {
        public static bool IsFeatureEnabled(GeneralFeatures feature)
        {
            var enabledFeatures = GeneralSettings.Instance?.AdsSettings?.EnabledFeatures;
            return enabledFeatures != null && enabledFeatures.Contains(feature);
        }
    }
}
