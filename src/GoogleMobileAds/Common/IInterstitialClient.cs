namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    // Represents a single interstitial view.
    // Surfaces ad request information and allows creation of views within the game.
    public interface IInterstitialClient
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

        // Creates a client capable of fetching ads to the specified interstitial.
        void CreateInterstitialAd(string adUnitId);

        // Requests an interstitial ad.
        void LoadAd(AdRequest request);

        // Gets whether there is an interstitial is loaded and ready to be shown.
        bool IsLoaded();

        // Shows the interstitial on the screen.
        void ShowInterstitial();

        // Destroys the Interstital.
        void DestroyInterstitial();
    }
}
