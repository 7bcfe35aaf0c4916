// Stand-in for Unity IAP's subscription reader: every subscription reports not subscribed.
using System;

namespace UnityEngine.Purchasing
{
    public enum Result
    {
        True,
        False,
        Unsupported
    }

    /// <summary>A subscription that is not held: not subscribed, no purchase or expiry date.</summary>
    public class SubscriptionInfo
    {
        private readonly string _productId;

        public SubscriptionInfo(string productId) => _productId = productId;

        public string getProductId() => _productId;
        public Result isSubscribed() => Result.False;
        public DateTime getPurchaseDate() => DateTime.MinValue;
        public DateTime getExpireDate() => DateTime.MinValue;
    }

    public class SubscriptionManager
    {
        private readonly string _productId;

        public SubscriptionManager(Product product, string intro_json) => _productId = product.definition.id;

        public SubscriptionInfo getSubscriptionInfo() => new SubscriptionInfo(_productId);
    }
}
