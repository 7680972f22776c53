namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;
    using GoogleMobileAds.Api;

    // Represents a custom native template ad. Custom native ads are only available in mediation.
    public interface ICustomNativeTemplateClient
    {
        // Gets the ID for the CustomNativeTemplateAd.
        string GetTemplateId();

        // Returns the image for the specified key.
        byte[] GetImageByteArray(string key);

        // Returns a list of keys for the image and string assets.
        List<string> GetAvailableAssetNames();

        // Returns the string corresponding to the specified key.
        string GetText(string key);

        // Performs the click action based on the specified CustomNativeTemplate.
        void PerformClick(string assetName);

        // Records an impression with the ad network that provided this
        // CustomNativeTemplateAd.
        void RecordImpression();
    }
}
