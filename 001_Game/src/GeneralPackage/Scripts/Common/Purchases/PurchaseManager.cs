using System;
using GeneralPackage.Scripts.Rewards;

namespace GeneralPackage.Scripts.Common.Purchases
{
    public static class PurchaseManager
    {
        /// <summary>
        /// This is static, so the flag stays set across scene loads for the rest of the process.
        /// </summary>
        static bool _wasRestorePurchase;
        public static bool WasRestorePurchase => _wasRestorePurchase;
        
        public static void TryBuyProduct(PurchaseAsset obj, Action<PurchaseAsset> onBuy, string source, string ui_window)
        {
        }
        
        public static void ApplyPurchaseReward(PurchaseAsset purchaseAsset)
        {
        }
        
        public static void TryRestorePurchasesForAndroid()
        {
        }

        public static void RestorePurchases()
        {
        }
    }
}
