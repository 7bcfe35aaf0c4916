using System;
using SaveManagerPackage.Scripts;

namespace GeneralPackage.Scripts.Common.Purchases
{
    /// <summary>
    /// Lowercase snake_case names so JSON fields bind by name.
    /// </summary>
    [Serializable]
    public class IosValidatePurchaseReceiptInfo
    {
        public string transaction_id;
        public string purchase_date;
        /// <summary>
        /// Unix time in milliseconds, as a string.
        /// </summary>
        public string purchase_date_ms;
        public string original_purchase_date_ms;
        public string product_id;
    }
}
