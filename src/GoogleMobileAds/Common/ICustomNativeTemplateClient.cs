namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Platform view of one custom template ad. Images and text are looked up by the names from
    /// GetAvailableAssetNames.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        // Gets the template ID.
        string GetTemplateId();

        // Returns the bytes of the image associated with the key.
        byte[] GetImageByteArray(string key);

        // Returns the list of asset names available for the ad.
        List<string> GetAvailableAssetNames();

        // Returns the text associated with key.
        string GetText(string key);

        // Performs a click in the button associated with the asset.
        void PerformClick(string assetName);

        // Records an impression for the ad.
        void RecordImpression();
    }
}
