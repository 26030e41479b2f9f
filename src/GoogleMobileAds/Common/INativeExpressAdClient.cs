/*
 * Contract for a native express ad view, shaped like the banner client: create the view, then load
 * a request, show, hide and destroy it, with five events reporting progress.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface INativeExpressAdClient
    {
        event EventHandler<EventArgs> OnAdLoaded; 
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening; 
        event EventHandler<EventArgs> OnAdClosed; 
        event EventHandler<EventArgs> OnAdLeavingApplication;
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);
        /// <summary>
        /// Creates the view at explicit x and y coordinates instead of at an AdPosition anchor.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y); 
        void LoadAd(AdRequest request); 
        void ShowNativeExpressAdView(); 
        void HideNativeExpressAdView(); 
        void DestroyNativeExpressAdView();
    }
}
