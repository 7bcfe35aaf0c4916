// Stand-in for Unity IAP's store: initializes with the game's products at the prices of its catalog, answers every purchase as unpaid, restores nothing; only TestStore, called by a test, makes a purchase pay.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine.Purchasing.Extension;
using UnityEngine.Purchasing.MiniJSON;

namespace UnityEngine.Purchasing
{
    /// <summary>The one store module there is here.</summary>
    public class StandardPurchasingModule : IPurchasingModule
    {
        private static readonly StandardPurchasingModule _instance = new StandardPurchasingModule();

        private StandardPurchasingModule() { }

        public static StandardPurchasingModule Instance() => _instance;
    }

    /// <summary>Collects the products the store is to initialize with.</summary>
    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> _products = new List<ProductDefinition>();

        private ConfigurationBuilder() { }

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest) => new ConfigurationBuilder();

        /// <summary>Adding an id again replaces the earlier product of that id.</summary>
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            _products.RemoveAll(p => p.id == id);
            _products.Add(new ProductDefinition(id, type));
            return this;
        }

        internal IReadOnlyList<ProductDefinition> Products => _products;
    }

    public static class UnityPurchasing
    {
        internal static StandInStore Current { get; private set; }

        /// <summary>Stand-in only: the store's catalog, store id → price in dollars, as the store's console holds it; the
        /// start gives it. A product not in it costs $0.00.</summary>
        public static readonly Dictionary<string, decimal> Catalog = new Dictionary<string, decimal>();

        /// <summary>Answers at once: OnInitialized with the builder's products at their catalog prices, or OnInitializeFailed when it has none.</summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            if (builder.Products.Count == 0)
            {
                Debug.Log("Unity IAP stand-in: no products to initialize with");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            var products = new List<Product>();
            foreach (var definition in builder.Products)
            {
                Catalog.TryGetValue(definition.id, out var price);
                products.Add(new Product(definition, new ProductMetadata("$" + price.ToString("0.00", CultureInfo.InvariantCulture), definition.id, "", "USD", price)));
            }
            Current = new StandInStore(listener, new ProductCollection(products));
            Debug.Log($"Unity IAP stand-in: initialized with {products.Count} products");
            listener.OnInitialized(Current, Current);
        }
    }

    /// <summary>The store after initialization: its controller and its extensions.</summary>
    internal class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions, IGooglePlayStoreExtensions,
        IMicrosoftExtensions, ITransactionHistoryExtensions
    {
        private readonly IStoreListener _listener;
        private readonly HashSet<Product> _pending = new HashSet<Product>();
        private int _transactions;

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            _listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        /// <summary>No payment can be made here: the purchase fails as declined.</summary>
        public void InitiatePurchase(Product product)
        {
            if (product == null || products.WithID(product.definition.id) != product)
            {
                Debug.Log($"Unity IAP stand-in: purchase of unknown product {product?.definition.id} failed");
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (_pending.Contains(product))
            {
                Debug.Log($"Unity IAP stand-in: purchase of {product.definition.id} failed: one is pending");
                _listener.OnPurchaseFailed(product, PurchaseFailureReason.ExistingPurchasePending);
                return;
            }
            Debug.Log($"Unity IAP stand-in: purchase of {product.definition.id} declined (no payment here)");
            _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }

        public void InitiatePurchase(string productId) =>
            InitiatePurchase(products.WithID(productId) ?? new Product(new ProductDefinition(productId, ProductType.Consumable), null));

        public void ConfirmPendingPurchase(Product product) => _pending.Remove(product);

        public T GetExtension<T>() where T : IStoreExtension => this is T extension ? extension : default;

        /// <summary>Nothing was bought here before, so nothing is restored; the restore itself succeeds.</summary>
        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("Unity IAP stand-in: restore found no purchases");
            callback?.Invoke(true);
        }

        /// <summary>Delivers a paid purchase with a receipt in Unity's unified form.</summary>
        internal PurchaseProcessingResult Pay(string productId)
        {
            var product = products.WithID(productId) ?? throw new ArgumentException($"No product '{productId}' in the store", nameof(productId));
            product.transactionID = $"test-transaction-{++_transactions}";
            product.receipt = Json.Serialize(new Dictionary<string, object>
            {
                ["Store"] = "TestStore",
                ["TransactionID"] = product.transactionID,
                ["Payload"] = $"test-payload-{productId}"
            });
            Debug.Log($"Unity IAP stand-in: purchase of {productId} paid by a test");
            var result = _listener.ProcessPurchase(new PurchaseEventArgs(product));
            if (result == PurchaseProcessingResult.Pending) _pending.Add(product);
            return result;
        }
    }

    /// <summary>For tests only (nothing in the game calls it): makes a purchase pay.</summary>
    public static class TestStore
    {
        /// <summary>Hands the initialized store's listener a paid purchase of the product, as a real store would after payment.</summary>
        public static PurchaseProcessingResult CompletePurchase(string productId) =>
            (UnityPurchasing.Current ?? throw new InvalidOperationException("The store is not initialized")).Pay(productId);
    }
}
