/*
 * Assigns the player a random group for each of two keywords on first request and stores it in the
 * save, so later calls and later sessions return the same value. Each getter saves only when it
 * has just created a value.
 */
using UnityEngine;

namespace GeneralPackage.Scripts.AB
{
    public static class ABManager
    {
        public static string MaxSdkKeywordABGroupKey = "ab_group";
        public static string MaxSdkKeywordADGroupKey = "ad_group";

        private static string[] _adGroupValues = {"applovin_v20", "test_new_ad2"};
        
        /// <summary>
        /// Both getters pick the player's group once and keep it in the save.
        /// </summary>
        public static string GetOrCreateMaxSdkKeywordABGroup()
        {
            var state = SaveManager.GameState.ABState;
            if (string.IsNullOrEmpty(state.MaxSdkKeywordABGroup))
            {
                // Random.value lies in 0..1, so values below 0.5 give "A" and the rest give "B",
                // close to an even split.
                state.MaxSdkKeywordABGroup = Random.value < 0.5f ? "A" : "B";
                SaveManager.Save();
            }

            return state.MaxSdkKeywordABGroup;
        }
        
        public static string GetOrCreateMaxSdkKeywordADGroup()
        {
            var state = SaveManager.GameState.ABState;
            if (string.IsNullOrEmpty(state.MaxSdkKeywordADGroup))
            {
                // The integer overload of Random.Range excludes its upper bound, so the index is 0
                // or 1 for the two entries.
                state.MaxSdkKeywordADGroup = _adGroupValues[Random.Range(0, _adGroupValues.Length)];
                SaveManager.Save();
            }

            return state.MaxSdkKeywordADGroup;
        }
    }
}
