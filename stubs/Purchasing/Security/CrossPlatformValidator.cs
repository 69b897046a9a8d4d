// Stand-in for Unity IAP's UnityEngine.Purchasing.Security.CrossPlatformValidator, IPurchaseReceipt and
// IAPSecurityException: every receipt is refused, except one that the stand-in store itself issued for a test-paid purchase.
using System;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;

namespace UnityEngine.Purchasing.Security
{
    public interface IPurchaseReceipt
    {
        string transactionID { get; }

        string productID { get; }

        DateTime purchaseDate { get; }
    }

    public class IAPSecurityException : Exception
    {
        public IAPSecurityException()
        {
        }

        public IAPSecurityException(string message) : base(message)
        {
        }
    }

    public class CrossPlatformValidator
    {
        /// <summary>
        /// All three arguments are ignored, while Unity IAP's validator uses them to check receipt
        /// signatures and bundle ids.
        /// </summary>
        public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId)
        {
        }

        public IPurchaseReceipt[] Validate(string unityIAPReceipt)
        {
            if (!TestStore.IsIssuedReceipt(unityIAPReceipt))
            {
                throw new IAPSecurityException("Receipt refused.");
            }
            JObject receipt = JObject.Parse(unityIAPReceipt);
            JObject purchase = JObject.Parse((string)JObject.Parse((string)receipt["Payload"])["json"]);
            return new IPurchaseReceipt[]
            {
                new PurchaseReceipt(
                    (string)purchase["orderId"],
                    (string)purchase["productId"],
                    DateTimeOffset.FromUnixTimeMilliseconds((long)purchase["purchaseTime"]).UtcDateTime)
            };
        }

        private sealed class PurchaseReceipt : IPurchaseReceipt
        {
            public PurchaseReceipt(string transactionID, string productID, DateTime purchaseDate)
            {
                this.transactionID = transactionID;
                this.productID = productID;
                this.purchaseDate = purchaseDate;
            }

            public string transactionID { get; }

            public string productID { get; }

            public DateTime purchaseDate { get; }
        }
    }
}
