/*
 * Reports a validated store purchase to analytics. It builds a PurchaseAnalyticsData from the
 * product's id, the localized price from the validation data, the store's ISO currency code and
 * the transaction id. It passes that to ProxyAnalytics and, when a StatisticController is awake,
 * sets its payments property.
 */
using AnalyticsPackage.Scripts;
using global::Common.Analytics;
using UnityEngine.Purchasing;
using UnityEngine;

namespace GeneralPackage.Scripts.Common.Purchases
{
    public class GeneralPurchaseLogic
    {
        public void ValidateAndroidPurchase(GooglePlayPurchaseData googlePlayPurchaseData,
            ValidatePurchaseData validatePurchaseData, Product product, MonoBehaviour purchaseControllerGameObject)
        {
            OnPurchaseValidated(new PurchaseAnalyticsData(product.definition.id, validatePurchaseData.LocalizedPrice,
                product.metadata.isoCurrencyCode, product.transactionID));
        }

        /// <summary>
        /// Analytics only: the reward was given when the store reported the purchase.
        /// </summary>
        private static void OnPurchaseValidated(PurchaseAnalyticsData purchaseAnalyticsData)
        {
            ProxyAnalytics.PurchaseCompleted(purchaseAnalyticsData);

            // When no StatisticController is awake this step is skipped and only the analytics
            // event is sent.
            if (StatisticController.IsAwake)
                StatisticController.Instance.SetPaymentsProperty();
        }
    }
}
