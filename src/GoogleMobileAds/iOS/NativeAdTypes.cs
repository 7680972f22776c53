namespace GoogleMobileAds.iOS
{
    /// <summary>
    /// Describes the native ad types to be loaded by an ad loader.
    /// </summary>
    public struct NativeAdTypes
    {
        /// <summary>
        /// boolean value for whether the loader should be loading custom native ads template ads.
        /// </summary>
        public bool CustomTemplateAd;

        /// <summary>
        /// boolean value for whether the loader should be loading install ads.
        /// </summary>
        public bool AppInstallAd;

        /// <summary>
        /// boolean value for whether the loader should be loading content ads.
        /// </summary>
        public bool ContentAd;
    }
}
