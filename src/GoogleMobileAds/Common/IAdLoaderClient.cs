/*
 * Declares a platform ad loader: LoadAd starts a request, and the outcome is reported through
 * either the failure event or the custom native template loaded event.
 */
using System;
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
