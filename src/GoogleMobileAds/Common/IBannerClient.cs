using System;
using GoogleMobileAds.Api;
using UnityEngine;
namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Internal interface for the platform client behind a banner; its events report load, open,
    /// close and leave.
    /// </summary>
    internal interface IBannerClient
    {
        /// <summary>
        /// This event is raised when an ad is successfully received.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        /// <summary>
        /// This event is raised when an ad could not be loaded. When an ad request fails, the
        /// <c>AdFailedToLoadEventArgs</c> object will contain more information about why the request
        /// failed. It is recommended that apps not place another ad request inside any handler of
        /// this event. Instead, consider using exponential backoff, and retry the request after some
        /// delay. See the <i>AdMob Monetization Guide</i> for more details on best practices.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// This event is raised when the ad is opened.
        /// </summary>
        event EventHandler<EventArgs> OnAdOpening;

        /// <summary>
        /// This event is raised when the ad is closed.
        /// </summary>
        event EventHandler<EventArgs> OnAdClosed;

        /// <summary>
        /// This event is raised when the user is about to leave the application after tapping on
        /// an ad.
        /// </summary>
        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Takes the ad unit id, the size and an AdPosition for placement.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        /// <summary>
        /// Its outcome arrives through OnAdLoaded or OnAdFailedToLoad.
        /// </summary>
        void LoadAd(AdRequest request);

        /// <summary>
        /// Show and Hide switch visibility; DestroyBannerView removes the view.
        /// </summary>
        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
