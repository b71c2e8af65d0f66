using System;
using UnityEngine;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface for the client that bridges calls from
    /// the publicly visible ad loader class to platform
    /// specific implementations of ad loaders.
    /// </summary>
    public interface IAdLoaderClient
    {
        /// <summary>
        /// This event is raised when an ad fails to load.
        /// </summary>
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// This event is raised when a Custom Native Template ad is received.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        
        /// <summary>
        /// Loads an ad.
        /// </summary>
        /// <param name="request">Represents the ad request to load.</param>
        void LoadAd(AdRequest request);
    }
}
