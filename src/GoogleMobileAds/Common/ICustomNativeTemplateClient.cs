namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    /// <summary>
    /// Wraps one custom native template ad. Assets are addressed by string key. Images come back as
    /// raw bytes for the caller to turn into a texture, and text comes back as plain strings.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template ID of the custom native template ad.
        /// </summary>
        /// <returns>Template ID.</returns>
        string GetTemplateId(); 

        /// <summary>
        /// Returns the byte array representing the image for the given key.
        /// </summary>
        /// <returns>Image as byte array.</returns>
        /// <param name="key">Asset key for the image.</param>
        byte[] GetImageByteArray(string key); 

        /// <summary>
        /// Returns the asset names that exist for the custom native template ad.
        /// </summary>
        /// <returns>List of asset names.</returns>
        List<string> GetAvailableAssetNames(); 

        /// <summary>
        /// Returns the text that exists for the given key.
        /// </summary>
        /// <returns>The text.</returns>
        /// <param name="key">Asset key for string asset.</param>
        string GetText(string key);

        /// <summary>
        /// Performs the click action for the given asset.
        /// </summary>
        /// <returns>The click.</returns>
        /// <param name="assetName">Asset name.</param>
        void PerformClick(string assetName); 

        /// <summary>
        /// Records the impression.
        /// </summary>
        void RecordImpression(); 
    }
}
