namespace GoogleMobileAds.Common
{
    using System;
    using GoogleMobileAds.Api;

    /// <summary>
    /// This client provides an easy method of loading native ads.
    /// Currently, 'custom native' is the only fully supported native ad format on Unity.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Used to load custom native ads.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Raised when an ad fails to load via loadAd().
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Raised when a custom native template ad is loaded via loadAd().
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
    }
}
