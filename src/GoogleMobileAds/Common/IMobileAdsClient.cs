namespace GoogleMobileAds.Common
{
    // Used to initialize the Google Mobile Ads SDK.
    public interface IMobileAdsClient
    {
        // Initialize Google Mobile Ads.
        void Initialize(string appId);
    }
}
