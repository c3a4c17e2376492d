// Stand-in for Unity IAP (UnityEngine.Purchasing; outside code, not rebuilt): a store that knows the
// products it is given and takes no payment. A purchase is answered as failed (PaymentDeclined)
// unless a test has called PayNextPurchase, which lets exactly one purchase through.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType
    {
        Consumable,
        NonConsumable,
        Subscription
    }

    public enum PurchaseProcessingResult
    {
        Complete,
        Pending
    }

    public enum PurchaseFailureReason
    {
        PurchasingUnavailable,
        ExistingPurchasePending,
        ProductUnavailable,
        SignatureInvalid,
        UserCancelled,
        PaymentDeclined,
        DuplicateTransaction,
        Unknown
    }

    public class Product
    {
        internal Product(string id, ProductType type)
        {
            definition = new ProductDefinition(id, type);
        }

        public ProductDefinition definition { get; private set; }
        public bool hasReceipt { get; internal set; }
    }

    public class ProductDefinition
    {
        public ProductDefinition(string id, ProductType type)
        {
            this.id = id;
            this.type = type;
        }

        public string id { get; private set; }
        public ProductType type { get; private set; }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product product)
        {
            purchasedProduct = product;
        }

        public Product purchasedProduct { get; private set; }
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        Product[] products { get; }
        void InitiatePurchase(string productId);
    }

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            Products.Add(new Product(id, type));
            return this;
        }
    }

    public static class UnityPurchasing
    {
        private static bool s_PayNext;

        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            listener.OnInitialized(new StoreController(listener, builder.Products.ToArray()));
        }

        /// <summary>Test call: the next purchase is paid.</summary>
        public static void PayNextPurchase()
        {
            s_PayNext = true;
        }

        private class StoreController : IStoreController
        {
            private readonly IStoreListener _listener;

            public StoreController(IStoreListener listener, Product[] products)
            {
                _listener = listener;
                this.products = products;
            }

            public Product[] products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.FirstOrDefault(p => p.definition.id == productId);
                if (product == null)
                {
                    _listener.OnPurchaseFailed(new Product(productId, ProductType.Consumable), PurchaseFailureReason.ProductUnavailable);
                    return;
                }
                if (!s_PayNext)
                {
                    _listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                    return;
                }
                s_PayNext = false;
                product.hasReceipt = true;
                // The PurchaseProcessingResult returned here is dropped, so Pending is treated
                // like Complete. Unity IAP keeps a pending purchase open until
                // ConfirmPendingPurchase is called and hands it to ProcessPurchase again on a
                // later start.
                _listener.ProcessPurchase(new PurchaseEventArgs(product));
            }
        }
    }
}
