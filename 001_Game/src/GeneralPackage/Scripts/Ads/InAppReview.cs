using AnalyticsPackage.Scripts;
using UnityEngine;

namespace GeneralPackage.Scripts.Ads
{
    /// <summary>
    /// The request to rate the game. It is pending once the player has started enough matches
    /// since the last request and has not rated yet; while pending it takes the place of the next
    /// ad.
    /// </summary>
    public static class InAppReview
    {
        /// <summary>
        /// Counted up by StartMatchController at every match start.
        /// </summary>
        private const string SessionCountKey = "SessionCountSinceLastTimeReview";
        private const int SessionsBeforeReview = 3;

        public static bool IsAnyReviewExists =>
            SaveManager.GameState.GeneralState.IsWasRateUs == false &&
            PlayerPrefs.GetInt(SessionCountKey) >= SessionsBeforeReview;

        /// <summary>
        /// Asks for the rating and starts the count again; the player is asked only once.
        /// </summary>
        public static void Show()
        {
            Debug.Log("InAppReview - request review");
            ProxyAnalytics.RateUs("ads");

            SaveManager.GameState.GeneralState.IsWasRateUs = true;
            SaveManager.Save();
            PlayerPrefs.SetInt(SessionCountKey, 0);
            PlayerPrefs.Save();
        }
    }
}
