using System.Collections.Generic;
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

        private void Awake()
        {
        }
        private void Start()
        {

        }
        private void InitAsEditor()
        {
        }
        void InitializePurchasing()
        {
        }
        static bool IsInitialized => default;
        static string ErrorCode { get => _errorCode; set => _errorCode = value; }
        public static PurchaseFailureReason FailureReason { get => _failureReason; set => _failureReason = value; }
        public static PurchaseAsset CurrentPurchaseAsset { get => _currentPurchaseAsset; private set => _currentPurchaseAsset = value; }
        public static PurchaseEventArgs CurrentPurchaseEventArgs { get => _currentPurchaseEventArgs; private set => _currentPurchaseEventArgs = value; }
        public static Product CurrentProduct { get => _currentProduct; private set => _currentProduct = value; }
        public void BuyProduct(PurchaseAsset pa, OnPurchaseEventDelegate callback)
        {
        }
        public static void RestorePurchases(global::System.Action<bool> callback)
        {
        }
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
        }
        void InitPurchaseInfos(Product[] products)
        {
        }
        void InitPurchaseInfo(Product product, Dictionary<string, string> introductoryInfoDictionary)
        {
            
        }
        public void OnInitializeFailed(InitializationFailureReason error)
        {
        }
        /// <summary>
        /// In Unity IAP, returning Complete finishes the transaction. Returning Pending keeps it
        /// open and redelivers it until it is confirmed.
        /// </summary>
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {
            return default(PurchaseProcessingResult);
        }
        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
         
        }
        private void ValidatePurchase(Product product)
        {
        }
        private void ValidateAndroidPurchase(ValidatePurchaseData validatePurchaseData)
        {
        }
        /// <summary>
        /// AppsFlyer calls this with the validation result as a string.
        /// </summary>
        public void didFinishValidateReceipt(string result)
        {
        }
        public void didFinishValidateReceiptWithError(string error)
        {
        }
        public void Clear()
        {
        }
    }
}
