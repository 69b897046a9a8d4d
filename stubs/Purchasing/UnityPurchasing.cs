// Stand-in for Unity IAP's UnityEngine.Purchasing.UnityPurchasing and the store behind it: initialisation succeeds with
// the game's own products, every purchase is declined (unpaid) and restoring finds nothing. Only a test may pay for a
// purchase, through TestStore.PayNextPurchase().
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine.Purchasing
{
    public static class UnityPurchasing
    {
        public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
        {
            // Every product gets the same fixed metadata here (price string "-", empty texts,
            // price 0), where Unity IAP fills in the localized details the store reports.
            Product[] products = builder.Products
                .Select(d => new Product(d, new ProductMetadata("-", string.Empty, string.Empty, string.Empty, 0m)))
                .ToArray();
            if (products.Length == 0)
            {
                Console.WriteLine("[UnityPurchasing] no products: initialisation failed");
                listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
                return;
            }
            Console.WriteLine("[UnityPurchasing] initialised with " + products.Length + " products");
            var store = new TestStore(listener, new ProductCollection(products));
            // The listener hears of success synchronously, before Initialize returns; Unity IAP
            // reports initialisation later, once the store has answered.
            listener.OnInitialized(store, store);
        }
    }

    public sealed class TestStore : IStoreController, IExtensionProvider, IAppleExtensions
    {
        private static readonly object sync = new object();
        private static readonly HashSet<string> issuedReceipts = new HashSet<string>();
        private static int paidPurchases;
        private static int transactionCount;

        private readonly IStoreListener listener;
        private readonly ProductCollection catalogue;

        internal TestStore(IStoreListener listener, ProductCollection catalogue)
        {
            this.listener = listener;
            this.catalogue = catalogue;
        }

        public ProductCollection products
        {
            get { return catalogue; }
        }

        // For tests only: the next purchase is paid, gets a receipt and goes to the listener's ProcessPurchase.
        public static void PayNextPurchase()
        {
            lock (sync)
            {
                paidPurchases++;
            }
        }

        internal static bool IsIssuedReceipt(string receipt)
        {
            lock (sync)
            {
                return receipt != null && issuedReceipts.Contains(receipt);
            }
        }

        public void InitiatePurchase(Product product)
        {
            if (product == null)
            {
                return;
            }
            bool paid;
            int transaction;
            lock (sync)
            {
                paid = paidPurchases > 0;
                if (paid)
                {
                    paidPurchases--;
                }
                transaction = ++transactionCount;
            }
            // Unless a test has paid first, each purchase fails with PaymentDeclined, and no store
            // is involved.
            if (!paid)
            {
                Console.WriteLine("[UnityPurchasing] purchase of " + product.definition.id + " declined");
                listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
                return;
            }
            product.receipt = MakeReceipt(product, transaction);
            lock (sync)
            {
                issuedReceipts.Add(product.receipt);
            }
            Console.WriteLine("[UnityPurchasing] purchase of " + product.definition.id + " paid (test)");
            listener.ProcessPurchase(new PurchaseEventArgs(product));
        }

        public T GetExtension<T>() where T : IStoreExtension
        {
            return this is T extension ? extension : default(T);
        }

        public void RestoreTransactions(Action<bool> callback)
        {
            Console.WriteLine("[UnityPurchasing] restore: nothing to restore");
            if (callback != null)
            {
                callback(false);
            }
        }

        private static string MakeReceipt(Product product, int transaction)
        {
            string transactionId = "TEST." + transaction.ToString(CultureInfo.InvariantCulture);
            string purchaseJson = JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "orderId", transactionId },
                { "productId", product.definition.storeSpecificId },
                { "purchaseTime", DateTimeOffset.UtcNow.ToUnixTimeMilliseconds() },
                { "purchaseState", 0 },
                { "purchaseToken", "test-token-" + transaction.ToString(CultureInfo.InvariantCulture) }
            });
            string payload = JsonConvert.SerializeObject(new Dictionary<string, object> { { "json", purchaseJson }, { "signature", string.Empty } });
            return JsonConvert.SerializeObject(new Dictionary<string, object>
            {
                { "Store", "GooglePlay" },
                { "TransactionID", transactionId },
                { "Payload", payload }
            });
        }
    }
}
