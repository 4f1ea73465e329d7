// Stand-in for Unity IAP (UnityEngine.Purchasing, .Extension, .Security): a store that lists the products it
// was given and answers every purchase unpaid (payment declined). Only a test's own call to TestStore.Approve
// makes it approve one; the products so bought are owned, with their receipts, at the next launch on the same
// save folder, in memory only. No Apple receipt, no key, nothing decoded.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine.Purchasing.Extension;

namespace UnityEngine.Purchasing.Extension
{
    public interface IPurchasingModule
    {
    }

    public interface IStoreConfiguration
    {
    }
}

namespace UnityEngine.Purchasing
{
    public enum ProductType { NonConsumable, Subscription }

    public enum PurchaseProcessingResult { Complete }

    public enum PurchaseFailureReason { PaymentDeclined }

    public enum InitializationFailureReason { PurchasingUnavailable }

    public static class GooglePlay
    {
        public const string Name = "GooglePlay";
    }

    public class StandardPurchasingModule : IPurchasingModule
    {
        public static StandardPurchasingModule Instance()
        {
            return new StandardPurchasingModule();
        }
    }

    // Store-specific ids of a product: store name -> the id that store knows it by.
    public class IDs : IEnumerable
    {
        private readonly Dictionary<string, string> _ids = new Dictionary<string, string>();

        public void Add(string id, params string[] stores)
        {
            foreach (var store in stores) _ids[store] = id;
        }

        public string IdFor(string store)
        {
            string id;
            return _ids.TryGetValue(store, out id) ? id : null;
        }

        public IEnumerator GetEnumerator()
        {
            return _ids.GetEnumerator();
        }
    }

    public interface IAppleConfiguration : IStoreConfiguration
    {
        string appReceipt { get; }
    }

    public interface IStoreExtension
    {
    }

    public interface IAppleExtensions : IStoreExtension
    {
        void RestoreTransactions(Action<bool> callback);
    }

    public interface IExtensionProvider
    {
        T GetExtension<T>() where T : IStoreExtension;
    }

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

    public class ConfigurationBuilder
    {
        internal readonly List<Product> Products = new List<Product>();

        public static ConfigurationBuilder Instance(IPurchasingModule first, params IPurchasingModule[] rest)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            return AddProduct(id, type, null);
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
        {
            var storeId = storeIDs == null ? null : storeIDs.IdFor(GooglePlay.Name);
            Products.Add(new Product(new ProductDefinition(id, storeId ?? id, type)));
            return this;
        }

        // The only store configuration here is Apple's, and there is no Apple receipt on this machine.
        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)new NoAppleStore();
        }
    }

    public class ProductDefinition
    {
        public string id { get; private set; }
        public string storeSpecificId { get; private set; }
        public ProductType type { get; private set; }

        internal ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
            this.type = type;
        }
    }

    public class Product
    {
        public ProductDefinition definition { get; private set; }
        public bool availableToPurchase { get; private set; }
        public string receipt { get; internal set; }
        public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

        internal Product(ProductDefinition definition)
        {
            this.definition = definition;
            availableToPurchase = true;
        }
    }

    public class ProductCollection
    {
        public Product[] all { get; private set; }

        internal ProductCollection(Product[] all)
        {
            this.all = all;
        }

        public Product WithID(string id)
        {
            foreach (var product in all)
                if (product.definition.id == id) return product;
            return null;
        }
    }

    public class PurchaseEventArgs
    {
        public Product purchasedProduct { get; private set; }

        public PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }
    }

    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            var controller = new StoreController(listener, builder.Products.ToArray());
            var owned = TestStore.Open(controller);
            Debug.Log("[store] initialized with " + controller.products.all.Length + " products, " + (owned == 0 ? "none" : owned.ToString()) + " owned");
            listener.OnInitialized(controller, new NoAppleStore());
        }
    }

    /// <summary>
    /// What a test may do with the store: approve a purchase of a product of the store last initialized,
    /// as if the player had paid. Nothing else approves one. The store keeps the receipts of the purchases
    /// approved on this save folder in memory, and gives them to the products of the next launch on it; a
    /// launch on another folder (a new test's game) starts with none.
    /// </summary>
    public static class TestStore
    {
        private static readonly Dictionary<string, string> Receipts = new Dictionary<string, string>();
        private static StoreController _store;
        private static string _folder;
        private static int _transactions;

        static TestStore()
        {
            Engine.Resetting += () => _store = null;
        }

        /// <summary>Gives the products bought on this save folder their receipts (none on another
        /// folder: the last one's are forgotten); returns how many.</summary>
        internal static int Open(StoreController store)
        {
            _store = store;
            if (_folder != Application.persistentDataPath)
            {
                _folder = Application.persistentDataPath;
                Receipts.Clear();
                _transactions = 0;
            }
            var owned = 0;
            foreach (var product in store.products.all)
            {
                string receipt;
                if (!Receipts.TryGetValue(product.definition.id, out receipt)) continue;
                product.receipt = receipt;
                owned++;
            }
            return owned;
        }

        public static bool Approve(string productId)
        {
            var product = _store == null ? null : _store.products.WithID(productId);
            if (product == null)
            {
                Debug.Log("[store] cannot approve '" + productId + "': no such product in an initialized store");
                return false;
            }
            product.receipt = GoogleReceipt(product);
            Receipts[product.definition.id] = product.receipt;
            Debug.Log("[store] purchase of '" + productId + "' paid: approved by the test");
            _store.Listener.ProcessPurchase(new PurchaseEventArgs(product));
            return true;
        }

        // The shape Google Play receipts take: the store's JSON, whose Payload holds the purchase json.
        private static string GoogleReceipt(Product product)
        {
            _transactions++;
            var purchase = JsonSerializer.Serialize(new Dictionary<string, object>
            {
                { "productId", product.definition.storeSpecificId },
                { "autoRenewing", product.definition.type == ProductType.Subscription }
            });
            var payload = JsonSerializer.Serialize(new Dictionary<string, string> { { "json", purchase }, { "signature", "" } });
            return JsonSerializer.Serialize(new Dictionary<string, string>
            {
                { "Store", GooglePlay.Name }, { "TransactionID", "test-" + _transactions }, { "Payload", payload }
            });
        }
    }

    internal class StoreController : IStoreController
    {
        internal readonly IStoreListener Listener;
        public ProductCollection products { get; private set; }

        internal StoreController(IStoreListener listener, Product[] all)
        {
            Listener = listener;
            products = new ProductCollection(all);
        }

        public void InitiatePurchase(Product product)
        {
            Debug.Log("[store] purchase of '" + product.definition.id + "' declined: unpaid");
            Listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
        }
    }

    internal class NoAppleStore : IAppleConfiguration, IAppleExtensions, IExtensionProvider
    {
        public string appReceipt { get { return ""; } }

        public void RestoreTransactions(Action<bool> callback)
        {
            Debug.Log("[store] restore: no Apple account here, nothing restored");
            callback(false);
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return (T)(object)this;
        }
    }
}

namespace UnityEngine.Purchasing.Security
{
    public class AppleInAppPurchaseReceipt
    {
        public string productID { get; private set; }
        public DateTime purchaseDate { get; private set; }
        public DateTime subscriptionExpirationDate { get; private set; }
        public DateTime cancellationDate { get; private set; }
    }

    public class AppleReceipt
    {
        public AppleInAppPurchaseReceipt[] inAppPurchaseReceipts = new AppleInAppPurchaseReceipt[0];
    }

    public static class AppleTangle
    {
        // No key is held here.
        public static byte[] Data()
        {
            return new byte[0];
        }
    }

    public class AppleValidator
    {
        private readonly byte[] _rootCertificate;

        public AppleValidator(byte[] appleRootCertificate)
        {
            _rootCertificate = appleRootCertificate;
        }

        public AppleReceipt Validate(byte[] receiptData)
        {
            Debug.Log("[store] Apple receipt of " + receiptData.Length + " bytes not validated: key of "
                      + _rootCertificate.Length + " bytes, nothing decoded");
            return new AppleReceipt();
        }
    }
}
