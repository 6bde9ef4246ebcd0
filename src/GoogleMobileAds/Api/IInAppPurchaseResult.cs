namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface for the result of an in-app purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// The SKU in-app billing product ID of the in-app purchase.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Once a purchase has been completed and recorded with Game Service, call this method in
        /// order to finish the purchase, this will destroy the associated native Billing Client
        /// instance.
        /// </summary>
        void FinishPurchase();
    }
}
