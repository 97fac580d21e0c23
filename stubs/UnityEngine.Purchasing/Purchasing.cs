// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service. Not Unity IAP: it answers
// unpaid. A purchase fails unless a test's own call has set Pays; then the product gets a receipt,
// kept for the rest of the process as the store keeps it.
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }
    public enum InitializationFailureReason { PurchasingUnavailable }
    public enum PurchaseFailureReason { PaymentDeclined, ProductUnavailable }
    public enum PurchaseProcessingResult { Complete, Pending }

    public class ProductDefinition
    {
        public string id { get; internal set; }
        public ProductType type { get; internal set; }
    }

    public class Product
    {
        public ProductDefinition definition { get; internal set; }
        public bool hasReceipt { get { return UnityPurchasing.receipts.Contains(definition.id); } }
    }

    public class ProductCollection
    {
        internal readonly List<Product> all = new List<Product>();

        public Product WithID(string id)
        {
            return all.Find(p => p.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; internal set; }
    }

    public interface IExtensionProvider
    {
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(string productId);
    }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public class StandardPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    public class ConfigurationBuilder
    {
        internal readonly ProductCollection products = new ProductCollection();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.all.Add(new Product { definition = new ProductDefinition { id = id, type = type } });
            return this;
        }
    }

    public static class UnityPurchasing
    {
        /// <summary>Set only by a test's own call; nothing else pays.</summary>
        internal static bool Pays;
        internal static readonly HashSet<string> receipts = new HashSet<string>();

        /// <summary>
        /// The listener is told at once, before Initialize returns, unlike Unity IAP, which
        /// initializes asynchronously and calls OnInitialized later. InitiatePurchase below also
        /// answers inside the same call.
        /// </summary>
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            Controller controller = new Controller(listener, builder.products);
            listener.OnInitialized(controller, controller);
        }

        class Controller : IStoreController, IExtensionProvider
        {
            readonly IStoreListener listener;

            public Controller(IStoreListener listener, ProductCollection products)
            {
                this.listener = listener;
                this.products = products;
            }

            public ProductCollection products { get; private set; }

            public void InitiatePurchase(string productId)
            {
                Product product = products.WithID(productId);
                if (product == null)
                    listener.OnPurchaseFailed(null, PurchaseFailureReason.ProductUnavailable);
                else if (!Pays)
                    listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                else
                {
                    receipts.Add(productId);
                    // The result the listener returns is ignored here, unlike Unity IAP, which
                    // keeps a purchase answered with Pending and delivers it again until
                    // ConfirmPendingPurchase is called.
                    listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                }
            }
        }
    }
}
