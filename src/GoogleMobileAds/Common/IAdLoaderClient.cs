namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Creates objects used to request ads for native ad formats.
    public interface IAdLoaderClient
    {
        // Occurs when an ad request failed.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Occurs when a custom native template ad is received.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Requests an ad using the specified AdRequest.
        void LoadAd(AdRequest request);
    }
}
