// Stand-ins for three ad services (Unity Ads, Google Mobile Ads, Chartboost): plain stand-ins, not
// those SDKs. No network and no ids: an ad is ready once requested; showing it prints "ad: WHICH",
// plays through at once, reports a rewarded one watched, and leaves none ready until the next request.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static readonly HashSet<string> ready = new HashSet<string>();

        public static void Load(string placementId) => ready.Add(placementId);

        public static bool IsReady() => ready.Count > 0;

        public static bool IsReady(string placementId) => ready.Contains(placementId);

        public static void Show(string placementId, ShowOptions showOptions = null)
        {
            if (!ready.Remove(placementId)) return;
            Engine.Print("ad: unity " + placementId);
            showOptions?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    /// <summary>
    /// Carries no data here, unlike the Google Mobile Ads Reward, which has Type and Amount.
    /// </summary>
    public class Reward : EventArgs { }

    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; } = new RewardBasedVideoAd();
        internal bool loaded;
        public event EventHandler<Reward> OnAdRewarded;

        public void LoadAd(AdRequest request, string adUnitId) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("ad: admob rewarded video");
            OnAdRewarded?.Invoke(this, new Reward());
        }
    }

    public class InterstitialAd
    {
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Engine.Print("ad: admob interstitial");
        }
    }

    public enum AdPosition { Bottom }

    public class AdSize
    {
        /// <summary>
        /// Has no width or height here, unlike the Google Mobile Ads AdSize.Banner, which is 320 by
        /// 50.
        /// </summary>
        public static readonly AdSize Banner = new AdSize();
    }

    public class BannerView
    {
        public bool visible;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

        public void LoadAd(AdRequest request) => visible = true;

        public void Hide() => visible = false;
    }
}

namespace ChartboostSDK
{
    public class CBLocation
    {
        public static readonly CBLocation Default = new CBLocation();
    }

    public static class Chartboost
    {
        internal static readonly HashSet<CBLocation> cached = new HashSet<CBLocation>();

        public static bool hasInterstitial(CBLocation location) => cached.Contains(location);

        public static void cacheInterstitial(CBLocation location) => cached.Add(location);

        public static void showInterstitial(CBLocation location)
        {
            if (!cached.Remove(location)) return;
            Engine.Print("ad: chartboost interstitial");
        }
    }
}
