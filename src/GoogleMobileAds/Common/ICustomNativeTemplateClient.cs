namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System.Collections.Generic;

    /// <summary>
    /// This client provides an API for any custom template.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {

        /// <summary>
        /// Returns the template ID for the custom template associated with this object.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns a byte array of the image associated with the provided key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a list of all available assets (image and string) in the custom template.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the string asset associated with the provided key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the named asset.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression and triggers pings for any impression URLs specified in the ad.
        /// </summary>
        void RecordImpression();
    }
}
