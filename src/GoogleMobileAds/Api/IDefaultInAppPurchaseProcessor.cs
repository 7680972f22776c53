namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for an in-app purchase processor that allows the game to process
    /// successful purchases by default.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        /// <summary>
        /// Gets the Android Base64-encoded string that represents the application's
        /// public Google Play key.
        /// </summary>
        string AndroidPublicKey { get; }

        /// <summary>
        /// Processes a completed purchase.
        /// </summary>
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Determines if the purchase should be processed.
        /// </summary>
        /// <param name="sku">The SKU of the purchase.</param>
        /// <returns>True if the purchase is valid, otherwise false.</returns>
        bool IsValidPurchase(string sku);
    }
}
