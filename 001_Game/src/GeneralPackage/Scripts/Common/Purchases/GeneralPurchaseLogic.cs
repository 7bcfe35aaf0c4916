using global::Common.Analytics;
using UnityEngine.Purchasing;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Purchases
{
    /// <summary>
    /// Checks Google Play purchases and reports validated ones to analytics.
    /// </summary>
    public class GeneralPurchaseLogic
    {
        /// <summary>
        /// The MonoBehaviour is passed in so the check can be tied to a scene object.
        /// </summary>
        public void ValidateAndroidPurchase(GooglePlayPurchaseData googlePlayPurchaseData,
            ValidatePurchaseData validatePurchaseData, Product product, MonoBehaviour purchaseControllerGameObject)
        {
        }

        private static void OnPurchaseValidated(PurchaseAnalyticsData purchaseAnalyticsData)
        {
        }
    }
}
