namespace GoogleMobileAds.Common
{

    /// <summary>
    /// Client for SDK-wide calls: initialization with an app ID, ad volume and mute, and the iOS
    /// pause on background.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initializes the Mobile Ads SDK.
        /// </summary>
        void Initialize(string appId);

        /// <summary>
        /// Sets the global app volume to the specified value.
        /// </summary>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Sets whether all ads should be muted.
        /// </summary>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether the app should pause on background.
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
