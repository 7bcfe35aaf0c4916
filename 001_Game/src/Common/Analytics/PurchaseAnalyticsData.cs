/*
 * Keeps one purchase's product id, price, currency and transaction id in public fields, all set at
 * once by the constructor and marked Serializable for serializers that honour the attribute.
 */
using System;

namespace Common.Analytics
{
    /// <summary>
    /// A validated in-app purchase as reported to revenue analytics.
    /// </summary>
    [Serializable]
    public class PurchaseAnalyticsData
    {
        public string ProductId;
        /// <summary>
        /// A decimal holds the price exactly, without the binary rounding a float or double would
        /// add to amounts such as 0.99.
        /// </summary>
        public decimal Price;
        public string Currency;
        public string TransactionId;

        public PurchaseAnalyticsData(string productId, decimal price, string currency, string transactionId)
        {
            ProductId = productId;
            Price = price;
            Currency = currency;
            TransactionId = transactionId;
        }
    }
}
