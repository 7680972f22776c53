namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Describes possible gender specifications for ad targeting.  The gender targeting network
    /// settings can override gender values specified in an ad request.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male gender.
        /// </summary>
        Male,

        /// <summary>
        /// Female gender.
        /// </summary>
        Female,
    }
}
