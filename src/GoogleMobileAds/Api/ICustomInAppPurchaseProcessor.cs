namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for an in-app purchase processor that requires manual
    /// processing of purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Processes a purchase that must be handled by the application.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
