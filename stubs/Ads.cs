// Stand-in for the ad networks the game's API class calls: Unity Ads (UnityEngine.Advertisements) and AdMob
// (GoogleMobileAds.Api). A rewarded video is ready and, when shown, plays to the end and reports it; an
// interstitial shows and closes; a banner shows and hides. A test may make videos unready (TestAds).
using System;

namespace UnityEngine.Advertisements
{
    /// <summary>What a test may change: whether the networks have a video ready (true after every reset).</summary>
    public static class TestAds
    {
        public static bool VideosReady = true;

        static TestAds()
        {
            Engine.Resetting += () => VideosReady = true;
        }
    }

    public enum ShowResult { Failed, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return TestAds.VideosReady;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            var result = IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed;
            Debug.Log("[ads] Unity Ads '" + placementId + "': " + (result == ShowResult.Finished ? "played to the end" : "no video ready"));
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}

namespace GoogleMobileAds.Api
{
    using UnityEngine;
    using UnityEngine.Advertisements;

    public class RewardBasedVideoAd
    {
        private static RewardBasedVideoAd _instance;

        static RewardBasedVideoAd()
        {
            Engine.Resetting += () => _instance = null;
        }

        public static RewardBasedVideoAd Instance
        {
            get { return _instance ?? (_instance = new RewardBasedVideoAd()); }
        }

        public event EventHandler<EventArgs> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        public bool IsLoaded()
        {
            return TestAds.VideosReady;
        }

        public void Show()
        {
            if (!IsLoaded())
            {
                Debug.Log("[ads] AdMob rewarded video: none loaded");
                return;
            }
            Debug.Log("[ads] AdMob rewarded video played to the end");
            if (OnAdRewarded != null) OnAdRewarded(this, EventArgs.Empty);
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class InterstitialAd
    {
        private readonly string _adUnitId;

        public InterstitialAd(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public event EventHandler<EventArgs> OnAdClosed;

        public void Show()
        {
            Debug.Log("[ads] AdMob interstitial '" + _adUnitId + "' shown and closed");
            if (OnAdClosed != null) OnAdClosed(this, EventArgs.Empty);
        }
    }

    public class BannerView
    {
        private readonly string _adUnitId;
        private bool _shown;

        public BannerView(string adUnitId)
        {
            _adUnitId = adUnitId;
        }

        public void Show()
        {
            if (_shown) return;
            _shown = true;
            Debug.Log("[ads] AdMob banner '" + _adUnitId + "' shown");
        }

        public void Hide()
        {
            if (!_shown) return;
            _shown = false;
            Debug.Log("[ads] AdMob banner '" + _adUnitId + "' hidden");
        }
    }
}
