// Stand-in for Unity IAP's enums (UnityEngine.Purchasing.ProductType, PurchaseProcessingResult, PurchaseFailureReason,
// InitializationFailureReason, Result).
namespace UnityEngine.Purchasing
{
    /// <summary>
    /// Lacks Unity IAP's NonConsumable and Subscription.
    /// </summary>
    public enum ProductType
    {
        Consumable
    }

    public enum PurchaseProcessingResult
    {
        Complete
    }

    public enum PurchaseFailureReason
    {
        UserCancelled,
        PaymentDeclined
    }

    public enum InitializationFailureReason
    {
        NoProductsAvailable
    }

    public enum Result
    {
        True,
        False
    }
}
