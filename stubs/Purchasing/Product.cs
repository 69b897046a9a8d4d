// Stand-in for Unity IAP's UnityEngine.Purchasing.Product, ProductDefinition, ProductMetadata, ProductCollection and
// PurchaseEventArgs. The store gives no prices: metadata holds "-" as the price text, 0 as the price and empty texts.
using System;
using System.Linq;

namespace UnityEngine.Purchasing
{
    public class ProductDefinition
    {
        /// <summary>
        /// The type argument is dropped, while Unity IAP keeps it as the definition's type.
        /// </summary>
        public ProductDefinition(string id, string storeSpecificId, ProductType type)
        {
            this.id = id;
            this.storeSpecificId = storeSpecificId;
        }

        public string id { get; private set; }

        public string storeSpecificId { get; private set; }
    }

    public class ProductMetadata
    {
        /// <summary>
        /// The title is dropped, while Unity IAP keeps it as localizedTitle.
        /// </summary>
        public ProductMetadata(string priceString, string title, string description, string currencyCode, decimal localizedPrice)
        {
            localizedPriceString = priceString;
            localizedDescription = description;
            isoCurrencyCode = currencyCode;
            this.localizedPrice = localizedPrice;
        }

        public string localizedPriceString { get; internal set; }

        public string localizedDescription { get; internal set; }

        public string isoCurrencyCode { get; internal set; }

        public decimal localizedPrice { get; internal set; }
    }

    public class Product
    {
        internal Product(ProductDefinition definition, ProductMetadata metadata)
        {
            this.definition = definition;
            this.metadata = metadata;
            availableToPurchase = true;
        }

        public ProductDefinition definition { get; private set; }

        public ProductMetadata metadata { get; internal set; }

        public bool availableToPurchase { get; internal set; }

        public string receipt { get; internal set; }

        public bool hasReceipt
        {
            get { return !string.IsNullOrEmpty(receipt); }
        }
    }

    public class ProductCollection
    {
        private readonly Product[] products;

        internal ProductCollection(Product[] products)
        {
            this.products = products;
        }

        public Product[] all
        {
            get { return products; }
        }

        public Product WithID(string id)
        {
            return products.FirstOrDefault(p => p.definition.id == id) ?? products.FirstOrDefault(p => p.definition.storeSpecificId == id);
        }
    }

    public class PurchaseEventArgs
    {
        internal PurchaseEventArgs(Product purchasedProduct)
        {
            this.purchasedProduct = purchasedProduct;
        }

        public Product purchasedProduct { get; private set; }
    }
}
