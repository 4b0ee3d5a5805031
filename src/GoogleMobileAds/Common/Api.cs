/*
 * Client interfaces for the mobile ads plugin. One loads an ad request and raises failure or
 * custom native template events. Another reads a template's id, text and image bytes by asset key
 * and records clicks and impressions. The last initializes with an app id and sets the volume or
 * mutes.
 */
namespace GoogleMobileAds.Common
{

    using System;
    using System.Collections.Generic;

    using GoogleMobileAds.Api;

    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;
        void LoadAd(AdRequest request);
    }

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }

    public interface IMobileAdsClient
    {
        void Initialize(string appId);
        void SetApplicationVolume(float volume);
        void SetApplicationMuted(bool muted);
    }
}
