/*
 * A serializable record of one subscription purchase; the constructor sets all four public fields
 * at once, and they stay writable afterwards.
 */
using System;

namespace Common.Analytics
{
    /// <summary>
    /// A validated subscription purchase as reported to revenue analytics.
    /// </summary>
    [Serializable]
    public class SubscriptionAnalyticsData
    {
        public string ProductId;
        /// <summary>
        /// A decimal keeps the price exact instead of rounding it to a binary floating-point value.
        /// </summary>
        public decimal Price;
        public string Currency;
        public string TransactionId;

        public SubscriptionAnalyticsData(string productId, decimal price, string currency, string transactionId)
        {
            ProductId = productId;
            Price = price;
            Currency = currency;
            TransactionId = transactionId;
        }
    }
}
