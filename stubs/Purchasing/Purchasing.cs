// Stands in for Unity IAP (UnityEngine.Purchasing): a billing stand-in that never takes money.
// Initialize reports the builder's products at once (no price known: an empty price string);
// a purchase answers unpaid (OnPurchaseFailed, UserCancelled); restore answers false.
// Only a test's own call to UnityPurchasing.ApproveNextPurchaseForTest() makes the next purchase
// go through. Every store action prints one line ("[Store] ...") to standard output.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable,
        PaymentDeclined, UserCancelled, Unknown
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
    }

    public interface IPurchasingModule { }

    public class StandardPurchasingModule : IPurchasingModule
    {
        static readonly StandardPurchasingModule s_Instance = new StandardPurchasingModule();
        StandardPurchasingModule() { }
        public static StandardPurchasingModule Instance() => s_Instance;
    }

    public class ConfigurationBuilder
    {
        internal readonly List<ProductDefinition> m_Products = new List<ProductDefinition>();
        ConfigurationBuilder() { }

        /// <summary>
        /// Both modules are ignored. Unity IAP uses them to choose the store.
        /// </summary>
        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
            => new ConfigurationBuilder();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            if (!m_Products.Exists(p => p.id == id)) m_Products.Add(new ProductDefinition(id, type));
            return this;
        }
    }

    public class ProductDefinition
    {
        internal ProductDefinition(string id, ProductType type) { this.id = id; this.type = type; }
        public string id { get; }
        public ProductType type { get; }
    }

    public class ProductMetadata
    {
        internal ProductMetadata() { }
        public string localizedPriceString { get; } = "";
    }

    public class Product
    {
        internal Product(ProductDefinition definition) { this.definition = definition; }
        public ProductDefinition definition { get; }
        public ProductMetadata metadata { get; } = new ProductMetadata();
    }

    public class ProductCollection
    {
        internal ProductCollection(Product[] all) { this.all = all; }
        public Product[] all { get; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }
        public Product purchasedProduct { get; }
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreExtension { }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

    public static class UnityPurchasing
    {
        static bool s_ApproveNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var products = builder.m_Products.ConvertAll(d => new Product(d)).ToArray();
            Console.WriteLine($"[Store] initialized: {products.Length} products ({string.Join(", ", builder.m_Products.ConvertAll(d => d.id))})");
            var store = new StandInStore(listener, new ProductCollection(products));
            // OnInitialized runs before Initialize returns, and OnInitializeFailed is never
            // called. In Unity IAP, initialization is asynchronous and can fail.
            listener.OnInitialized(store, store);
        }

        /// <summary>Stand-in only, for tests: the next InitiatePurchase of a known product goes
        /// through (ProcessPurchase) instead of being declined. Once; no other way exists.</summary>
        public static void ApproveNextPurchaseForTest() => s_ApproveNext = true;

        internal static bool TakeApproval()
        {
            bool approved = s_ApproveNext;
            s_ApproveNext = false;
            return approved;
        }
    }

    sealed class StandInStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        readonly IStoreListener m_Listener;

        public StandInStore(IStoreListener listener, ProductCollection products)
        {
            m_Listener = listener;
            this.products = products;
        }

        public ProductCollection products { get; }

        public void InitiatePurchase(string productId)
        {
            Product product = Array.Find(products.all, p => p.definition.id == productId);
            if (product == null)
            {
                Console.WriteLine($"[Store] purchase {productId}: unknown product");
                m_Listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                return;
            }
            if (!UnityPurchasing.TakeApproval())
            {
                Console.WriteLine($"[Store] purchase {productId}: declined");
                m_Listener.OnPurchaseFailed(product, PurchaseFailureReason.UserCancelled);
                return;
            }
            Console.WriteLine($"[Store] purchase {productId}: approved (test)");
            var result = m_Listener.ProcessPurchase(new PurchaseEventArgs(product));
            // A Pending result is only printed. Unity IAP would keep such a transaction and
            // deliver it again until it is confirmed.
            Console.WriteLine($"[Store] purchase {productId}: {result}");
        }

        public T GetExtension<T>() where T : IStoreExtension => this is T t ? t : default;

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[Store] restore: nothing restored");
            // The callback runs before RestoreTransactions returns, not later as the store
            // answers.
            callback?.Invoke(false);
        }
    }
}
