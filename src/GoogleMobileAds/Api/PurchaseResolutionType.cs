namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The type of resolution for a completed purchase.
    /// </summary>
    public enum PurchaseResolutionType
    {
        /// <summary>
        /// The purchase failed.
        /// </summary>
        Failure,
        /// <summary>
        /// The purchase succeeded and was processed.
        /// </summary>
        Success,
        /// <summary>
        /// The purchase was canceled by the user.
        /// </summary>
        Cancelled,
        /// <summary>
        /// The purchased product was invalid.
        /// </summary>
        InvalidProduct
    }
}
