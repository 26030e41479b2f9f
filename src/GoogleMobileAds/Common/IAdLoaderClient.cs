using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Backend for native ad loading. LoadAd returns nothing, so results arrive only through the
    /// two events.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// Callback to be invoked when a native ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// Callback to be invoked when a custom native template ad has loaded.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded; 

        /// <summary>
        /// Loads a native ad with the specified ad request.
        /// </summary>
        /// <param name="request">An ad request to load with.</param>
        void LoadAd(AdRequest request); 
    }
}
