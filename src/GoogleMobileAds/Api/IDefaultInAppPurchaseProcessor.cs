namespace GoogleMobileAds.Api
{

    /// <summary>
    /// The interface for a default in-app purchase processor.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// This is called when a purchase completes. Once this method has been called you should
        /// give the user the content they bought and then call <see cref="IInAppPurchaseResult.FinishPurchase"/> on the 
        /// result.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        ///  This is an optional method that gives you a chance to implement your own checks on the
        ///  validity of the product. If you choose to implement this method keep in mind that it
        ///  will be called on the main thread so you want to use a fast check. If you dont want to
        ///  add a custom check then just return true as the first action in the method.
        /// </summary>
        bool IsValidPurchase(string sku);

        // It is recommended to set the public key 
        string AndroidPublicKey { get; }
    }
}
