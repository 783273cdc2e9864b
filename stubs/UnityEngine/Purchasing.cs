// Stand-in for the Unity IAP types that NewKakinManager names. Nothing in the game starts Unity IAP.
namespace UnityEngine.Purchasing
{
    using UnityEngine.Purchasing.Security;

    public interface IStoreListener
    {
        void OnInitialized(IStoreController controller, IExtensionProvider extensions);
        void OnInitializeFailed(InitializationFailureReason error);
        PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
        void OnPurchaseFailed(Product item, PurchaseFailureReason r);
    }
    public interface IStoreController { ProductCollection products { get; } }
    public interface IExtensionProvider { }
    public class ProductCollection { public Product[] all = new Product[0]; }
    public class Product
    {
        public bool availableToPurchase;
        public ProductMetadata metadata;
        public string transactionID;
        public ProductDefinition definition;
    }
    public class ProductMetadata
    {
        public string localizedTitle, localizedDescription, isoCurrencyCode, localizedPriceString;
        public decimal localizedPrice;
    }
    public class ProductDefinition { public string id; }
    public class PurchaseEventArgs { }
    public enum PurchaseProcessingResult { Complete, Pending }
    public enum InitializationFailureReason { PurchasingUnavailable, NoProductsAvailable, AppNotKnown }
}

namespace UnityEngine.Purchasing.Security
{
    /// <summary>
    /// Unity IAP declares PurchaseFailureReason in UnityEngine.Purchasing, not in its Security
    /// namespace.
    /// </summary>
    public enum PurchaseFailureReason { PurchasingUnavailable, ExistingPurchasePending, ProductUnavailable, SignatureInvalid, UserCancelled, PaymentDeclined, DuplicateTransaction, Unknown }
}
