namespace GoogleMobileAds.Api
{
    /// <summary>The list of supported native ad types.</summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A custom template type ad.
        /// </summary>
        CustomTemplate
    }
}
