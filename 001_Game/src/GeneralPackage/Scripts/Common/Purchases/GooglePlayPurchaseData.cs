using System;

namespace GeneralPackage.Scripts.Common.Purchases
{
    /// <summary>
    /// The purchase JSON Google Play puts in a receipt; lowercase names so JSON fields bind by
    /// name.
    /// </summary>
    [Serializable]
    public class GooglePlayPurchaseData
    {
        public string orderId;
        public string packageName;
        public string productId;
        public long purchaseTime;
        public int purchaseState;
        public string purchaseToken;
    }
}
