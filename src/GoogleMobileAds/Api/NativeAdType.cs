namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The format of the Native Ad.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// A Native Custom Template ad.
        /// </summary>
        CustomTemplate
    }
}
