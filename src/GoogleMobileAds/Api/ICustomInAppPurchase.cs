namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for custom in-app purchases
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// The product identifier for this CustomInAppPurchase
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Record the resolution for this CustomInAppPurchase
        /// </summary>
        /// <param name="resolution">The resolution of the custom purchase</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }

    /// <summary>
    /// The resolution of a virtual item purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// Failure is 0, so an unset resolution value reads as Failure. Members have implicit
        /// values in declaration order.
        /// </summary>
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    }
}
