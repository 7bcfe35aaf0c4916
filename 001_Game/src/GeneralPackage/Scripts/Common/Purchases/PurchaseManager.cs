using System;
using System.Globalization;
using System.Linq;
using AnalyticsPackage.Scripts;
using GeneralPackage.Scripts.Rewards;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
    public static class PurchaseManager
    {
        /// <summary>
        /// This is static, so the flag stays set across scene loads for the rest of the process.
        /// </summary>
        static bool _wasRestorePurchase;
        public static bool WasRestorePurchase => _wasRestorePurchase;
        
        /// <summary>
        /// onBuy runs only for a purchase the store reports paid; a failed one gives nothing and
        /// says so.
        /// </summary>
        public static void TryBuyProduct(PurchaseAsset obj, Action<PurchaseAsset> onBuy, string source, string ui_window)
        {
            ProxyAnalytics.PurchaseClicked(obj.InGameId, obj.Usd.ToString(CultureInfo.InvariantCulture), source, ui_window);

            if (!PurchaseController.IsAwake)
            {
                Debug.LogWarning($"Purchase of {obj.InGameId} failed: no purchase controller");
                return;
            }

            PurchaseController.Instance.BuyProduct(obj, (product, purchaseStatus) =>
            {
                if (purchaseStatus == PurchaseStatus.Complete)
                    onBuy?.Invoke(obj);
                else
                    Debug.Log($"Purchase of {obj.InGameId} gave nothing: {PurchaseController.FailureReason}");
            });
        }
        
        /// <summary>
        /// A subscription loads its subscription buff from the store's subscription info; any
        /// other product gives its rewards.
        /// </summary>
        public static void ApplyPurchaseReward(PurchaseAsset purchaseAsset)
        {
            if (purchaseAsset.ProductType == ProductType.Subscription)
            {
                var product = PurchaseController.CompletedPurchases?.FirstOrDefault(i => i.definition.id == purchaseAsset.StoreId);
                if (product != null)
                    SubscribePurchaseManager.LoadSubscription(purchaseAsset, new SubscriptionManager(product, null).getSubscriptionInfo());
                return;
            }

            RewardManager.TryGiveReward(purchaseAsset.RewardDatas, new ContextRewardItemData());
        }
        
        /// <summary>
        /// Google Play purchases are restored once per run of the game.
        /// </summary>
        public static void TryRestorePurchasesForAndroid()
        {
            if (Application.platform != RuntimePlatform.Android || _wasRestorePurchase)
                return;

            RestorePurchases();
        }

        public static void RestorePurchases()
        {
            _wasRestorePurchase = true;
            PurchaseController.RestorePurchases(isRestored =>
                Debug.Log(isRestored ? "Purchases restored" : "Purchases not restored"));
        }
    }
}
