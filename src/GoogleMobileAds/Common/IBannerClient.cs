/*
 * Declares a platform banner view that is created with an ad unit id, size and position, then
 * loaded with a request, shown, hidden and destroyed through separate calls. Its events report a
 * load, a failed load, opening, closing and leaving the application, so callers subscribe to these
 * rather than expect a return value from LoadAd.
 */
using System;
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface IBannerClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void LoadAd(AdRequest request);

        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
