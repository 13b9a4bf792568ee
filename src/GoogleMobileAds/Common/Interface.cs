/*
 * Client contracts for custom native template ads: a loader takes a request and reports each ad or
 * each failure through its events, and the loaded ad exposes its assets by key.
 */
using System.Collections.Generic;
using GoogleMobileAds.Api;
namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        /// <summary>
        /// Clicks and impressions are passed back per ad so they can be reported.
        /// </summary>
        void PerformClick(string assetName);
        void RecordImpression();
    }

    public interface IAdLoaderClient
    {
        event System.EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event System.EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
