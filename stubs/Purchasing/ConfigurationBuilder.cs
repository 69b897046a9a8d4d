// Stand-in for Unity IAP's UnityEngine.Purchasing.ConfigurationBuilder and StandardPurchasingModule: the catalogue is
// the list of product ids the game adds; store settings are kept.
using System;
using System.Collections.Generic;

namespace UnityEngine.Purchasing
{
    public class StandardPurchasingModule
    {
        private static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

        private StandardPurchasingModule()
        {
        }

        public static StandardPurchasingModule Instance()
        {
            return instance;
        }
    }

    public class ConfigurationBuilder
    {
        private readonly List<ProductDefinition> products = new List<ProductDefinition>();
        private readonly StoreConfiguration configuration = new StoreConfiguration();

        private ConfigurationBuilder()
        {
        }

        internal IEnumerable<ProductDefinition> Products
        {
            get { return products; }
        }

        /// <summary>
        /// The module is ignored in this stub; Unity IAP draws the store configurations from it.
        /// </summary>
        public static ConfigurationBuilder Instance(StandardPurchasingModule module)
        {
            return new ConfigurationBuilder();
        }

        public ConfigurationBuilder AddProduct(string id, ProductType type)
        {
            products.RemoveAll(p => p.id == id);
            products.Add(new ProductDefinition(id, id, type));
            return this;
        }

        /// <summary>
        /// Only Google Play and Microsoft configurations exist here; other T fail the cast.
        /// </summary>
        public T Configure<T>() where T : IStoreConfiguration
        {
            return (T)(object)configuration;
        }

        private sealed class StoreConfiguration : IGooglePlayConfiguration, IMicrosoftConfiguration
        {
            public bool useMockBillingSystem { get; set; }

            public string PublicKey { get; private set; }

            public void SetPublicKey(string key)
            {
                PublicKey = key;
            }
        }
    }
}
