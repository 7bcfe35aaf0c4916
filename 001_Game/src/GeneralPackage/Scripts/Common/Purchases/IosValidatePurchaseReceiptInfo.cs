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
    }
}
