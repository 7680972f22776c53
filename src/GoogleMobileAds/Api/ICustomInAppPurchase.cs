namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents an in-app purchase that must be manually processed by the application.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        /// <summary>
        /// Gets the product ID of the purchase.
        /// </summary>
        string ProductId { get; }
        
        /// <summary>
        /// Records the resolution of the purchase.
        /// </summary>
        /// <param name="resolution">The purchase's resolution</param>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
