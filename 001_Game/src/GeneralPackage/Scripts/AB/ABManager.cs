namespace GeneralPackage.Scripts.AB
{
    public static class ABManager
    {
        public static string MaxSdkKeywordABGroupKey = "ab_group";
        public static string MaxSdkKeywordADGroupKey = "ad_group";

        private static string[] _adGroupValues = {"applovin_v20", "test_new_ad2"};
        
        /// <summary>
        /// Both getters return null, so callers get no keyword value from here.
        /// </summary>
        public static string GetOrCreateMaxSdkKeywordABGroup()
        {
            return null;
        }
        
        public static string GetOrCreateMaxSdkKeywordADGroup()
        {
            return null;
        }
    }
}
