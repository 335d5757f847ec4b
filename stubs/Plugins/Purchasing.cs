// Stand-in for the store (billing) under Unity IAP's names: it knows the products of IAPCatalog.txt
// and answers unpaid; only a test's own call (answerPaidForTests) makes it answer paid.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public enum ProductType { Consumable, NonConsumable }

    public enum PurchaseProcessingResult { Complete, Pending }

    public enum PurchaseFailureReason { PaymentDeclined }

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product product, PurchaseFailureReason reason);
    }

    public interface IStoreController
    {
        ProductCollection products { get; }
        void InitiatePurchase(Product product);
    }

    public class ProductDefinition
    {
        public string id;
    }

    public class ProductMetadata
    {
        public string localizedPriceString;
    }

    public class Product
    {
        public ProductDefinition definition;
        public ProductMetadata metadata;
    }

    public class ProductCollection
    {
        internal List<Product> all;

        public Product WithID(string id)
        {
            return all.Find(product => product.definition.id == id);
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct;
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
        internal List<string> productIDs = new List<string>();

        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            productIDs.Add(id);
            return this;
        }
    }

    public static class UnityPurchasing
    {
        public static bool answerPaidForTests;

        // The store has the asked products that its catalog lists ("ID PRICE" a line).
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // The catalog is read on every call; if IAPCatalog.txt is missing, the read throws
            // instead of reaching the listener's failure callback.
            Dictionary<string, string> catalog = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "IAPCatalog.txt"))
                .Where(line => !line.StartsWith("#")).Select(line => line.Split(' ', 2)).ToDictionary(entry => entry[0], entry => entry[1]);
            List<Product> products = builder.productIDs.Where(catalog.ContainsKey).Select(id => new Product
            {
                definition = new ProductDefinition { id = id },
                metadata = new ProductMetadata { localizedPriceString = catalog[id] }
            }).ToList();
            // OnInitialized runs before Initialize returns, while Unity IAP initializes
            // asynchronously and calls back later.
            listener.OnInitialized(new Store { listener = listener, products = new ProductCollection { all = products } });
        }

        class Store : IStoreController
        {
            internal IStoreListener listener;
            public ProductCollection products { get; internal set; }

            public void InitiatePurchase(Product product)
            {
                // ProcessPurchase's result is ignored, so a Pending answer is never delivered
                // again, as Unity IAP would until the purchase is confirmed.
                if (answerPaidForTests) listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
                else listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
            }
        }
    }
}
