// Stand-in for Unity IAP (namespace UnityEngine.Purchasing): initialisation answers the listener at
// the next frame with the products it was given; a purchase answers unpaid (OnPurchaseFailed) unless
// a test has called UnityPurchasing.PayNext, which only a test's own code does.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable, Subscription }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition { public string id; public ProductType type; }
    public class ProductMetadata { public string localizedPriceString; }
    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
        public bool availableToPurchase;
    }
    public class ProductCollection
    {
        public Product[] all;
        public Product WithID(string id) => all.FirstOrDefault(p => p.definition.id == id);
    }
    public class PurchaseEventArgs { public Product purchasedProduct; }

    public interface IStoreExtension { }
    public interface IAppleExtensions : IStoreExtension { void RestoreTransactions(Action<bool> callback); }
    public interface IExtensionProvider { T GetExtension<T>() where T : IStoreExtension; }
    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }
    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product i, PurchaseFailureReason p);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance() => new StandardPurchasingModule();
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> products = new List<Product>();
        public static ConfigurationBuilder Instance(StandardPurchasingModule module) => new ConfigurationBuilder();
        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.Add(new Product { definition = new ProductDefinition { id = id, type = type }, metadata = new ProductMetadata { localizedPriceString = "0,99 €" }, availableToPurchase = true });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>When false, initialisation fails as on a device without billing.</summary>
        public static bool available = true;
        static bool payNext;
        /// <summary>Only a test calls this: the next purchase goes through.</summary>
        public static void PayNext() => payNext = true;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The answer comes at the next frame, as the real one comes after Initialize returns.
            if (!available) { Engine.later.Add(() => { Engine.Report("billing init failed"); listener.OnInitializeFailed(InitializationFailureReason.PurchasingUnavailable); }); return; }
            Engine.later.Add(() => { Engine.Report("billing ready"); listener.OnInitialized(new Controller(listener, builder.products.ToArray()), new Extensions()); });
        }

        class Controller : IStoreController
        {
            readonly IStoreListener listener;
            public ProductCollection products { get; }
            public Controller(IStoreListener l, Product[] p) { listener = l; products = new ProductCollection { all = p }; }
            public void InitiatePurchase(Product product)
            {
                bool paid = payNext;
                payNext = false;
                Engine.Report($"billing purchase {product.definition.id} {(paid ? "paid" : "unpaid")}");
                if (paid) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }

        class Extensions : IExtensionProvider, IAppleExtensions
        {
            public T GetExtension<T>() where T : IStoreExtension => (T)(object)this;
            public void RestoreTransactions(Action<bool> callback) { Engine.Report("billing restore"); callback(false); }
        }
    }
}
