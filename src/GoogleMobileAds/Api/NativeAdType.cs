namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Ad formats supported by AdLoader.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Ad with custom format defined by publisher.
        /// </summary>
        CustomTemplate,
    };
}
