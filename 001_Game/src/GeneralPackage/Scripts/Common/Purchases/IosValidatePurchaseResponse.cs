/*
 * Serializable iOS receipt-validation reply; the snake_case field name mirrors the JSON key it is
 * read from.
 */
using System;
using System.Collections.Generic;
using SaveManagerPackage.Scripts;

namespace GeneralPackage.Scripts.Common.Purchases
{
    [Serializable]
    public class IosValidatePurchaseResponse
    {
        public List<IosValidatePurchaseReceiptInfo> latest_receipt_info;
    }
}
