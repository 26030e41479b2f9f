/*
 * Contract for an interstitial ad client: created for one ad unit ID, loaded with a request,
 * queried with IsLoaded, shown and destroyed, with five events reporting progress.
 */
using GoogleMobileAds.Api;
using System;

namespace GoogleMobileAds.Common
{
    public interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded; 
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<EventArgs> OnAdOpening; 
        event EventHandler<EventArgs> OnAdClosed; 
        event EventHandler<EventArgs> OnAdLeavingApplication;
        void CreateInterstitialAd(string adUnitId); 
        void LoadAd(AdRequest request);
        bool IsLoaded(); 
        void ShowInterstitial(); 
        void DestroyInterstitial(); 
    }
}
