namespace GoogleMobileAds.Api
{
    /// <summary>
    ///     Enum representing the native ad types that can be requested.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The sole member, so it is also the default value 0.
        /// </summary>
        CustomTemplate
    }
}
