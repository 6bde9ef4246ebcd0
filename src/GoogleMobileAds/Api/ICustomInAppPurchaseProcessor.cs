namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for a custom in-app purchase processor.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes an in-app purchase. Any implementations of this interface should call
        /// <see cref="ICustomInAppPurchase.RecordResolution"/> to record whether the purchase
        /// succeeded or failed.
        /// </summary>
        /// <param name="purchase">The in-app purchase to be processed.</param>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
