/*
 * Writes debug lines to the Unity console only while the general settings turn additional
 * debugging on. The purchase and subscription helpers build their text inside a lambda, so its
 * string and the product calls in it are evaluated only when the flag is set.
 */
using GeneralPackage.Scripts.Common;
using UnityEngine;
using UnityEngine.Purchasing;

public static class AdditionalDebugManager
{
    /// <summary>
    /// infoFunc is invoked once when the flag is on and not at all when it is off.
    /// </summary>
    public static void Log(System.Func<string> infoFunc)
    {
        if (GeneralSettings.Instance.IsAdditionalDebugging)
            Debug.Log(infoFunc());
    }

    public static void Log(string info)
    {
        if (GeneralSettings.Instance.IsAdditionalDebugging)
            Debug.Log(info);
    }

    public static void LogSubscriptionInfo(SubscriptionInfo subscriptionInfo)
    {
        Log(() => $"subscription {subscriptionInfo.getProductId()}: subscribed {subscriptionInfo.isSubscribed()}, " +
                  $"bought {subscriptionInfo.getPurchaseDate()}, expires {subscriptionInfo.getExpireDate()}");
    }

    public static void LogPurchaseProduct(Product product, float localCurrencyValueForAnalytics)
    {
        Log(() => $"purchase {product.definition.id}: {product.metadata.localizedPriceString} " +
                  $"{product.metadata.isoCurrencyCode}, {localCurrencyValueForAnalytics} for analytics");
    }

    /// <summary>
    /// The ref parameters are only read here.
    /// </summary>
    public static void LogPurchaseComplete(ref string productName, ref float localCurrencyValueForAnalytics,
        ref int parsedCoins)
    {
        // Unlike the other helpers, this message is formatted before the flag is checked.
        Log($"purchase complete {productName}: {localCurrencyValueForAnalytics} for analytics, {parsedCoins} coins");
    }
}
