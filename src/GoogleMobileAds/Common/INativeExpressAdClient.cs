namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Represents a single native express ad view.
    // Handles loading and rendering of the ad.
    public interface INativeExpressAdClient
    {
        // This event is raised when an ad is loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // This event is raised when an ad is failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // This event is raised when an ad is opened on the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // This event is raised when the ad is closed.
        event EventHandler<EventArgs> OnAdClosed;

        // This event is raised when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Instantiates a native express ad client with the specified width, height and position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        // Instantiates a native express ad client with the specified width, height position.
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        // Requests a native express ad.
        void LoadAd(AdRequest request);

        // Shows the Native Express ad.
        void ShowNativeExpressAdView();

        // Hides the Native Express ad.
        void HideNativeExpressAdView();

        // Destroys the native express ad.
        void DestroyNativeExpressAdView();
    }
}
