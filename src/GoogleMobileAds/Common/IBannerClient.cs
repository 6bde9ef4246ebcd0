namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    using System;

    // Interface for interacting with the client banner.
    internal interface IBannerClient
    {
        /// <summary>
        /// Platform banner events. Only a failed load carries extra data, in
        /// AdFailedToLoadEventArgs.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view with the specified ad size and position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Create a banner view with the specified ad size and custom position.
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the ad.
        void ShowBannerView();

        // Hides the ad.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
