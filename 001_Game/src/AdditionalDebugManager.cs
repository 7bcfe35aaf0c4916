using UnityEngine.Purchasing;

public static class AdditionalDebugManager
{
    /// <summary>
    /// Takes a delegate so the message string is built only when the delegate is invoked.
    /// </summary>
    public static void Log(System.Func<string> infoFunc)
    {
    }

    public static void Log(string info)
    {
    }

    public static void LogSubscriptionInfo(SubscriptionInfo subscriptionInfo)
    {
    }

    public static void LogPurchaseProduct(Product product, float localCurrencyValueForAnalytics)
    {
    }

    /// <summary>
    /// Arguments are passed by reference, so callers should expect their variables may be changed.
    /// </summary>
    public static void LogPurchaseComplete(ref string productName, ref float localCurrencyValueForAnalytics,
        ref int parsedCoinsString)
    {
    }
}
