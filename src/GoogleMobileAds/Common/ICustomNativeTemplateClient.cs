using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Interface of the client that bridges calls from
    /// the publicly visible CustomNativeTemplateAd class to platform specific
    /// implementations of native Custom Native Template ads.
    /// </summary>
    public interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Gets the Custom Native template ad ID defined by the native network.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Gets images asset by key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Gets List of template available keys.
        /// </summary>
        List<string> GetAvailableAssetNames();

        //GetText - Returns the text for the given key.
        string GetText(string key);

        /// <summary>
        /// This method is used when user has clicked on ad 
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// This method is called when impression is registered 
        /// </summary>
        void RecordImpression();
    }
} 
