using System.Collections.Generic;
using AnalyticsPackage.Scripts;
using AppsFlyerSDK;
using GeneralPackage.Scripts.Common.Singleton;
using UnityEngine;
using UnityEngine.Purchasing;

namespace GeneralPackage.Scripts.Common.Purchases
{
    [Prefab("PurchaseController")]
    public class PurchaseController : Singleton<PurchaseController>, IStoreListener, IAppsFlyerValidateReceipt
    {
        /// <summary>
        /// These are static, so every instance shares one store controller and one set of
        /// extensions.
        /// </summary>
        private static IStoreController m_StoreController;
        private static IExtensionProvider m_StoreExtensionProvider;
        static HashSet<Product> _completedPurchases;
        private IAppleExtensions m_AppleExtensions;
        private IMicrosoftExtensions m_MicrosoftExtensions;
        private ITransactionHistoryExtensions m_TransactionHistoryExtensions;
        IGooglePlayStoreExtensions m_GooglePlayStoreExtensions;
        private GeneralPurchaseLogic _generalPurchaseLogic;
        private SubscribePurchaseLogic _subscribePurchaseLogic;
        public delegate void OnPurchaseEventDelegate(string product, PurchaseStatus purchaseStatus);
        /// <summary>
        /// Only one static callback slot exists, shared by all instances.
        /// </summary>
        private static OnPurchaseEventDelegate listener;
        private static string _errorCode;
        private static PurchaseFailureReason _failureReason;
        private static PurchaseAsset _currentPurchaseAsset;
        private static string currentProductName;
        private static PurchaseEventArgs _currentPurchaseEventArgs;
        private static Product _currentProduct;
        /// <summary>
        /// This is false on every platform other than Android and iOS, including the editor.
        /// </summary>
        private static bool IsDevice => Application.platform is RuntimePlatform.Android or RuntimePlatform.IPhonePlayer;
        public static HashSet<Product> CompletedPurchases { get => _completedPurchases; private set => _completedPurchases = value; }

        /// <summary>
        /// One controller outlives the scenes; the first of a start begins with no store and no
        /// purchases.
        /// </summary>
        private void Awake()
        {
            if (!EnsureOneCopy())
                return;

            Clear();
            _generalPurchaseLogic = new GeneralPurchaseLogic();
            _subscribePurchaseLogic = new SubscribePurchaseLogic();
        }
        private void Start()
        {
            if (IsDevice)
                InitializePurchasing();
            else
                InitAsEditor();
        }
        /// <summary>
        /// Without a store the prices come from the assets' dollar values; nothing can be bought.
        /// </summary>
        private void InitAsEditor()
        {
            foreach (var asset in GeneralSettings.Instance.PurchaseSettings.PurchaseAssets)
                asset.LocalizedPrice = $"${asset.Usd}";
        }
        /// <summary>
        /// Starts the store with a product per purchase asset, under its store id.
        /// </summary>
        void InitializePurchasing()
        {
            if (IsInitialized)
                return;

            CompletedPurchases = new HashSet<Product>();
            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            foreach (var asset in GeneralSettings.Instance.PurchaseSettings.PurchaseAssets)
                builder.AddProduct(asset.StoreId, asset.ProductType);

            UnityPurchasing.Initialize(this, builder);
        }
        static bool IsInitialized => m_StoreController != null && m_StoreExtensionProvider != null;
        static string ErrorCode { get => _errorCode; set => _errorCode = value; }
        public static PurchaseFailureReason FailureReason { get => _failureReason; set => _failureReason = value; }
        public static PurchaseAsset CurrentPurchaseAsset { get => _currentPurchaseAsset; private set => _currentPurchaseAsset = value; }
        public static PurchaseEventArgs CurrentPurchaseEventArgs { get => _currentPurchaseEventArgs; private set => _currentPurchaseEventArgs = value; }
        public static Product CurrentProduct { get => _currentProduct; private set => _currentProduct = value; }
        /// <summary>
        /// The callback hears how this purchase ends: failed at once when the store is not
        /// initialized, else from the store's answer.
        /// </summary>
        public void BuyProduct(PurchaseAsset pa, OnPurchaseEventDelegate callback)
        {
            if (!IsInitialized)
            {
                Debug.LogWarning($"Purchase of {pa.StoreId} failed: the store is not initialized");
                callback?.Invoke(pa.StoreId, PurchaseStatus.Failed);
                return;
            }

            listener = callback;
            CurrentPurchaseAsset = pa;
            currentProductName = pa.StoreId;
            m_StoreController.InitiatePurchase(pa.StoreId);
        }
        /// <summary>
        /// The store hands each earlier purchase to ProcessPurchase, then the callback tells if the
        /// restore worked.
        /// </summary>
        public static void RestorePurchases(global::System.Action<bool> callback)
        {
            if (!IsInitialized)
            {
                Debug.LogWarning("Restore failed: the store is not initialized");
                callback?.Invoke(false);
                return;
            }

            if (Application.platform == RuntimePlatform.IPhonePlayer)
                m_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(callback);
            else
                m_StoreExtensionProvider.GetExtension<IGooglePlayStoreExtensions>().RestoreTransactions(callback);
        }
        /// <summary>
        /// Keeps the store, shows its prices and clears the subscription buffs when no
        /// subscription is active.
        /// </summary>
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
            m_AppleExtensions = extensions.GetExtension<IAppleExtensions>();
            m_MicrosoftExtensions = extensions.GetExtension<IMicrosoftExtensions>();
            m_TransactionHistoryExtensions = extensions.GetExtension<ITransactionHistoryExtensions>();
            m_GooglePlayStoreExtensions = extensions.GetExtension<IGooglePlayStoreExtensions>();

            InitPurchaseInfos(controller.products.all);

            if (!_subscribePurchaseLogic.HasAnyActiveSubscription)
                SubscribePurchaseManager.ClearRemainingSubscriptions();
        }
        void InitPurchaseInfos(Product[] products)
        {
            var introductoryInfoDictionary = new Dictionary<string, string>();
            foreach (var product in products)
                InitPurchaseInfo(product, introductoryInfoDictionary);
        }
        /// <summary>
        /// The asset of the product shows the store's price; a subscription gets its subscription
        /// info.
        /// </summary>
        void InitPurchaseInfo(Product product, Dictionary<string, string> introductoryInfoDictionary)
        {
            if (!GeneralSettings.Instance.PurchaseSettings.TryGetPurchaseAsset(product, out var asset))
                return;

            asset.LocalizedPrice = product.metadata.localizedPriceString;
            asset.IsoCurrencyCode = product.metadata.isoCurrencyCode;
            _subscribePurchaseLogic.TryInitSubscriptionPurchaseInfo(product, introductoryInfoDictionary);
        }
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.LogWarning($"The store failed to initialize: {error}");
        }
        /// <summary>
        /// In Unity IAP, returning Complete finishes the transaction. Returning Pending keeps it
        /// open and redelivers it until it is confirmed.
        /// The only place a purchase is granted: the store calls it for a paid purchase. The buyer
        /// waiting on BuyProduct gets it; one delivered with no buyer waiting (a restored or late
        /// purchase) is rewarded here.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            CurrentPurchaseEventArgs = args;
            CurrentProduct = args.purchasedProduct;

            if (!GeneralSettings.Instance.PurchaseSettings.TryGetPurchaseAsset(CurrentProduct, out var asset))
            {
                Debug.LogWarning($"Purchase of {CurrentProduct.definition.id}: no purchase asset has this store id");
                return PurchaseProcessingResult.Complete;
            }

            CurrentPurchaseAsset = asset;
            CompletedPurchases.Add(CurrentProduct);
            ValidatePurchase(CurrentProduct);

            var callback = listener;
            listener = null;
            if (callback != null)
                callback(CurrentProduct.definition.id, PurchaseStatus.Complete);
            else
                PurchaseManager.ApplyPurchaseReward(asset);

            return PurchaseProcessingResult.Complete;
        }
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            FailureReason = failureReason;
            ErrorCode = failureReason.ToString();
            Debug.Log($"Purchase of {product?.definition.id} failed: {failureReason}");

            var callback = listener;
            listener = null;
            callback?.Invoke(product?.definition.id, PurchaseStatus.Failed);
        }
        /// <summary>
        /// Reports the purchase to analytics once its data is valid; the reward does not wait for
        /// it.
        /// </summary>
        private void ValidatePurchase(Product product)
        {
            var validatePurchaseData = new ValidatePurchaseData(product, product.definition.id, CurrentPurchaseAsset.Usd,
                product.metadata.localizedPrice, global::System.DateTime.Now.ToString());
            if (!validatePurchaseData.IsValid)
            {
                Debug.Log($"Purchase of {product.definition.id} is not validated: no purchase data");
                return;
            }

            ValidateAndroidPurchase(validatePurchaseData);
        }
        /// <summary>
        /// Reads the Google Play purchase out of the receipt's payload.
        /// </summary>
        private void ValidateAndroidPurchase(ValidatePurchaseData validatePurchaseData)
        {
            var product = validatePurchaseData.Product;
            var payload = PurchaseUtils.TryGetPayload(product.receipt, out var json) ? PurchaseUtils.GetJsonWrapper(json) : null;
            var googlePlayPurchaseData = payload != null && payload.TryGetValue("json", out var data)
                ? JsonUtility.FromJson<GooglePlayPurchaseData>(data as string)
                : null;

            if (product.definition.type == ProductType.Subscription)
                _subscribePurchaseLogic.ValidateAndroidPurchase(googlePlayPurchaseData, validatePurchaseData, product, googlePlayPurchaseData?.purchaseToken);
            else
                _generalPurchaseLogic.ValidateAndroidPurchase(googlePlayPurchaseData, validatePurchaseData, product, this);
        }
        /// <summary>
        /// AppsFlyer calls this with the validation result as a string.
        /// </summary>
        public void didFinishValidateReceipt(string result)
        {
            ProxyAnalytics.DidFinishValidateReceiptByAppsflyer(false, result);
        }
        public void didFinishValidateReceiptWithError(string error)
        {
            ProxyAnalytics.DidFinishValidateReceiptByAppsflyer(true, error);
        }
        /// <summary>
        /// Drops the store, the waiting buyer and the purchases.
        /// </summary>
        public void Clear()
        {
            m_StoreController = null;
            m_StoreExtensionProvider = null;
            m_AppleExtensions = null;
            m_MicrosoftExtensions = null;
            m_TransactionHistoryExtensions = null;
            m_GooglePlayStoreExtensions = null;
            listener = null;
            CompletedPurchases = null;
            CurrentPurchaseAsset = null;
            CurrentPurchaseEventArgs = null;
            CurrentProduct = null;
        }
    }
}
