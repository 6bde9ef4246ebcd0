namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // Interface for interacting with the client ad loader.
    internal interface IAdLoaderClient
    {
        // Invoked when an ad failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Invoked for each custom native template ad loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Initialize and load an ad.
        void LoadAd(AdRequest request);
    }
}
