// Stand-in for the Google Mobile Ads plug-in (AdMob) that AdmobManager calls: no ad network is
// reached. Loading makes an ad ready at once; showing one plays its callbacks as the network would.
using System;
using UnityEngine;

public enum GADBannerSize { SMART_BANNER }

public class GoogleMobileAdBanner
{
    public int id;
    public bool ShowOnLoad = true;
    public bool IsLoaded { get; } = true;
    public bool IsOnScreen { get; private set; }

    public void Show() { IsOnScreen = true; Debug.Log("AdMob banner shown"); }
    public void Hide() { IsOnScreen = false; Debug.Log("AdMob banner hidden"); }
    public void Refresh() => Debug.Log("AdMob banner refreshed");
}

public static class GoogleMobileAd
{
    private static int banners;

    public static event Action OnInterstitialClosed;
    public static event Action OnRewardedVideoAdClosed;
    public static event Action<string, int> OnRewarded;

    public static bool IsInited { get; private set; }
    public static bool IsInterstitialReady { get; private set; }
    public static bool IsRewardedVideoReady { get; private set; }

    public static void Init() => IsInited = true;

    public static GoogleMobileAdBanner CreateAdBanner(TextAnchor anchor, GADBannerSize size) => new GoogleMobileAdBanner { id = ++banners };
    public static void DestroyBanner(int id) => Debug.Log("AdMob banner " + id + " destroyed");

    public static void LoadInterstitialAd() => IsInterstitialReady = true;
    public static void StartInterstitialAd() { LoadInterstitialAd(); ShowInterstitialAd(); }

    public static void ShowInterstitialAd()
    {
        if (!IsInterstitialReady) return;
        IsInterstitialReady = false;
        Debug.Log("AdMob interstitial shown");
        OnInterstitialClosed?.Invoke();
    }

    public static void LoadRewardedVideo() => IsRewardedVideoReady = true;
    public static void StartRewardedVideo() { LoadRewardedVideo(); ShowRewardedVideo(); }

    public static void ShowRewardedVideo()
    {
        if (!IsRewardedVideoReady) return;
        IsRewardedVideoReady = false;
        Debug.Log("AdMob rewarded video shown");
        OnRewarded?.Invoke("reward", 1);
        OnRewardedVideoAdClosed?.Invoke();
    }

    // Host side: a fresh device.
    internal static void Reset() => IsInited = IsInterstitialReady = IsRewardedVideoReady = false;
}
