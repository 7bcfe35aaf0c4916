using System.Collections.Generic;
using System.Linq;
using GeneralPackage.Scripts.Common.Purchases;
using UnityEngine.Purchasing;

public class SubscribePurchaseLogic
{
    private readonly List<SubscriptionManager> _subscriptionManagers;
    /// <summary>
    /// True only when some manager reports Result.True; False or Unknown do not count, and an empty
    /// list gives false.
    /// </summary>
    public bool HasAnyActiveSubscription => _subscriptionManagers.Any(i => i.getSubscriptionInfo().isSubscribed() == Result.True);

    public void TryInitSubscriptionPurchaseInfo(Product product,
        Dictionary<string, string> introductoryInfoDictionary)
    {
    }

    private bool CheckIfProductIsAvailableForSubscriptionManager(string receipt)
    {
        // Currently reports no receipt as available to any subscription manager.
        return false;
    }

    private void TryClearSubscription(Product product)
    {
    }

    private void TryLoadSubscription(SubscriptionInfo subscriptionInfo, Product product)
    {
    }

    /// <summary>
    /// Takes the Google Play purchase data together with the purchase token used for validation.
    /// </summary>
    public void ValidateAndroidPurchase(GooglePlayPurchaseData googlePlayPurchaseData, ValidatePurchaseData validatePurchaseData,
        Product product, string purchaseToken)
    {
    }
}
