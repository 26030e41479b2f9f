/*
 * Platform-side contract for a banner ad: create the view, then load a request, show, hide and
 * destroy it, with five events reporting progress.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded; 
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening; 
        event EventHandler<EventArgs> OnAdClosed; 
        event EventHandler<EventArgs> OnAdLeavingApplication;
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position); 
        /// <summary>
        /// Alternative to an AdPosition anchor that places the view at explicit x and y
        /// coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y); 
        void LoadAd(AdRequest request); 
        void ShowBannerView(); 
        void HideBannerView(); 
        void DestroyBannerView(); 
    }
}
