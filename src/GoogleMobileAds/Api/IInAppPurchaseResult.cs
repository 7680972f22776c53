namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Interface for an in-app purchase result.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// Gets the product ID of a purchased item.
        /// </summary>
        string ProductId { get; }

        /// <summary>
        /// Finishes a purchase.
        /// </summary>
        void FinishPurchase();
    }
}
