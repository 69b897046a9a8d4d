// Stand-in for Unity IAP's UnityEngine.Purchasing.SubscriptionInfo: a subscription's purchase and expiry dates.
using System;

namespace UnityEngine.Purchasing
{
    public class SubscriptionInfo
    {
        private readonly DateTime purchaseDate;
        private readonly DateTime expireDate;

        /// <summary>
        /// productId is dropped here; Unity IAP's SubscriptionInfo returns it from getProductId.
        /// </summary>
        public SubscriptionInfo(string productId, DateTime purchaseDate, DateTime expireDate)
        {
            this.purchaseDate = purchaseDate;
            this.expireDate = expireDate;
        }

        public Result isExpired()
        {
            return DateTime.UtcNow > expireDate.ToUniversalTime() ? Result.True : Result.False;
        }

        public DateTime getPurchaseDate()
        {
            return purchaseDate;
        }

        public DateTime getExpireDate()
        {
            return expireDate;
        }
    }
}
