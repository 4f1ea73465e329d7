using System;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The ads of both networks behind one object: rewarded videos (Unity Ads first, AdMob when Unity has
/// none), AdMob's interstitial and banner. Buying No_Ads or No_Ads_And_Continue removes the interstitial
/// and the banner, not the rewarded videos the player asks for.
/// </summary>
public class API : MonoBehaviour
{
    public static API Instance;

    /// <summary>
    /// Raised by every script before it hands the screen to the system (a purchase, an ad, a share, a
    /// sign-in), so that the pause which follows is known to be the game's own.
    /// </summary>
    public bool IsPauseSystem;

    public UnityAdsNetwork Unity;
    public AdmobNetwork Admob;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
        Unity = new UnityAdsNetwork();
        Admob = new AdmobNetwork();
    }

    /// <summary>
    /// onRewarded runs only when the video was watched to the end.
    /// </summary>
    public void ShowVideo(Action onRewarded)
    {
        if (Unity.IsVideoAvailable())
        {
            Unity.ShowVideo(onRewarded);
        }
        else if (Admob.RewardBasedVideo.IsLoaded())
        {
            Admob.ShowVideo(onRewarded);
        }
        else
        {
            Debug.Log("ShowVideo: no video ready");
        }
    }

    /// <summary>
    /// onClosed runs when the interstitial closes, or at once when the player removed ads.
    /// </summary>
    public void ShowFull(Action onClosed)
    {
        if (IsAdsRemoved())
        {
            Debug.Log("ShowFull: ads removed, no interstitial");
            if (onClosed != null)
            {
                onClosed();
            }
            return;
        }
        Admob.ShowFull(onClosed);
    }

    public void ShowBanner()
    {
        if (!IsAdsRemoved())
        {
            Admob.Banner.Show();
        }
    }

    public void HideBanner()
    {
        Admob.Banner.Hide();
    }

    // UnityIap.ProcessPurchase records both purchases in these PlayerPrefs keys.
    private bool IsAdsRemoved()
    {
        return PlayerPrefs.GetInt(Config.No_Ads, 0) == 1 || PlayerPrefs.GetInt(Config.No_Ads_Continue, 0) == 1;
    }
}

public class UnityAdsNetwork
{
    private const string RewardedPlacement = "rewardedVideo";

    public bool IsVideoAvailable()
    {
        return Advertisement.IsReady(RewardedPlacement);
    }

    public void ShowVideo(Action onRewarded)
    {
        Advertisement.Show(RewardedPlacement, new ShowOptions
        {
            resultCallback = result =>
            {
                if (result == ShowResult.Finished && onRewarded != null)
                {
                    onRewarded();
                }
            }
        });
    }
}

public class AdmobNetwork
{
    public RewardBasedVideoAd RewardBasedVideo;
    public InterstitialAd Interstitial;
    public BannerView Banner;

    private Action _onRewarded;
    private Action _onClosed;

    public AdmobNetwork()
    {
        RewardBasedVideo = RewardBasedVideoAd.Instance;
        RewardBasedVideo.OnAdRewarded += (sender, args) =>
        {
            var onRewarded = _onRewarded;
            _onRewarded = null;
            if (onRewarded != null)
            {
                onRewarded();
            }
        };
        // A video closed before its reward grants nothing.
        RewardBasedVideo.OnAdClosed += (sender, args) => _onRewarded = null;

        Interstitial = new InterstitialAd("interstitial");
        Interstitial.OnAdClosed += (sender, args) =>
        {
            var onClosed = _onClosed;
            _onClosed = null;
            if (onClosed != null)
            {
                onClosed();
            }
        };

        Banner = new BannerView("banner");
    }

    public void ShowVideo(Action onRewarded)
    {
        _onRewarded = onRewarded;
        RewardBasedVideo.Show();
    }

    public void ShowFull(Action onClosed)
    {
        _onClosed = onClosed;
        Interstitial.Show();
    }
}
