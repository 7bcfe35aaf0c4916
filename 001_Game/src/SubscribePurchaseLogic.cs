/*
 * Keeps a subscription manager for each subscription product whose receipt can be read, and then
 * loads or clears that product's subscription buff. The shared manager list answers whether any
 * subscription is active. Completed Android subscriptions are reported to analytics.
 */
using System.Collections.Generic;
using System.Linq;
using AnalyticsPackage.Scripts;
using Common.Analytics;
using GeneralPackage.Scripts.Common;
using GeneralPackage.Scripts.Common.Purchases;
using UnityEngine.Purchasing;

public class SubscribePurchaseLogic
{
    private readonly List<SubscriptionManager> _subscriptionManagers = new List<SubscriptionManager>();
    /// <summary>
    /// Each read asks every manager again, and an empty list gives false.
    /// </summary>
    public bool HasAnyActiveSubscription => _subscriptionManagers.Any(i => i.getSubscriptionInfo().isSubscribed() == Result.True);

    /// <summary>
    /// A subscription with a receipt gets a subscription manager: its buff is loaded while it is
    /// subscribed and cleared when not.
    /// </summary>
    public void TryInitSubscriptionPurchaseInfo(Product product,
        Dictionary<string, string> introductoryInfoDictionary)
    {
        if (product.definition.type != ProductType.Subscription || !CheckIfProductIsAvailableForSubscriptionManager(product.receipt))
            return;

        // If the store-specific id has no entry, introductoryInfo stays null and the manager is
        // still created.
        introductoryInfoDictionary.TryGetValue(product.definition.storeSpecificId, out var introductoryInfo);
        var subscriptionManager = new SubscriptionManager(product, introductoryInfo);
        // The manager is added before the subscribed check, so one that is not subscribed is still
        // kept. Initialising the same product twice adds a second manager.
        _subscriptionManagers.Add(subscriptionManager);

        var subscriptionInfo = subscriptionManager.getSubscriptionInfo();
        if (subscriptionInfo.isSubscribed() == Result.True)
            TryLoadSubscription(subscriptionInfo, product);
        else
            TryClearSubscription(product);
    }

    /// <summary>
    /// Only a receipt that names its store and carries a payload can be read.
    /// </summary>
    private bool CheckIfProductIsAvailableForSubscriptionManager(string receipt)
    {
        // A null or empty receipt is rejected without parsing. Otherwise it must parse to a
        // wrapper that has both a Store key and a Payload key.
        var wrapper = string.IsNullOrEmpty(receipt) ? null : PurchaseUtils.GetJsonWrapper(receipt);
        return wrapper != null && wrapper.ContainsKey("Store") && wrapper.ContainsKey("Payload");
    }

    private void TryClearSubscription(Product product)
    {
        // A product with no matching purchase asset is left as it is.
        if (GeneralSettings.Instance.PurchaseSettings.TryGetPurchaseAsset(product, out var purchaseAsset))
            SubscribePurchaseManager.ClearSubscription(purchaseAsset);
    }

    private void TryLoadSubscription(SubscriptionInfo subscriptionInfo, Product product)
    {
        if (GeneralSettings.Instance.PurchaseSettings.TryGetPurchaseAsset(product, out var purchaseAsset))
            SubscribePurchaseManager.LoadSubscription(purchaseAsset, subscriptionInfo);
    }

    public void ValidateAndroidPurchase(GooglePlayPurchaseData googlePlayPurchaseData, ValidatePurchaseData validatePurchaseData,
        Product product, string purchaseToken)
    {
        // The price comes from the validation data, and the id, currency and transaction id come
        // from the product.
        ProxyAnalytics.SubscriptionCompleted(new SubscriptionAnalyticsData(product.definition.id, validatePurchaseData.LocalizedPrice,
            product.metadata.isoCurrencyCode, product.transactionID));
    }
}
