/*
 * Wraps the GoogleMobileAd plugin for Adman. Start initializes the plugin once; 2 seconds later it
 * loads an interstitial and a rewarded video and creates a banner that stays hidden after loading.
 * Closing an interstitial or rewarded video loads the next one, and the plugin's reward callback
 * is forwarded as Adman.OnGetReward.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AdmobManager : MonoBehaviour
{
    private GoogleMobileAdBanner banner;
    public GADBannerSize size = GADBannerSize.SMART_BANNER;
    public TextAnchor anchor = TextAnchor.LowerCenter;

    private void OnEnable()
    {
        GoogleMobileAd.OnInterstitialClosed += HandleOnInterstitialClosed;
        GoogleMobileAd.OnRewardedVideoAdClosed += HandleOnRewardedClosed;
        GoogleMobileAd.OnRewarded += GetReward;
    }

    private void OnDisable()
    {
        GoogleMobileAd.OnInterstitialClosed -= HandleOnInterstitialClosed;
        GoogleMobileAd.OnRewardedVideoAdClosed -= HandleOnRewardedClosed;
        GoogleMobileAd.OnRewarded -= GetReward;
    }

    private void Start()
    {
        if (!GoogleMobileAd.IsInited)
        {
            GoogleMobileAd.Init();
            AntePreLoadAd();
        }
    }

    // You call this method before the first advertising is shown to preload all the ads. Call it from the Start() function for example.
    public void AntePreLoadAd()
    {
        StartCoroutine(preLoad());
    }

    private IEnumerator preLoad()
    {
        yield return new WaitForSeconds(2);
        LoadInterstitial();
        LoadRewarded();
        CreateBanner();
    }

    public void CreateBanner()
    {
        banner = GoogleMobileAd.CreateAdBanner(anchor, size);
        // Keeps the banner hidden once loaded; ShowBanner decides when it appears.
        banner.ShowOnLoad = false;
    }

    /// <summary>
    /// Shows a loaded banner that isn't already on screen. If there is no banner or it hasn't
    /// loaded, a new banner is created instead and nothing appears on this call.
    /// </summary>
    public void ShowBanner()
    {
        if (banner != null && banner.IsLoaded)
        {
            if (!banner.IsOnScreen)
            {
                banner.Show();
            }
        }
        else
        {
            CreateBanner();
        }
    }

    public void HideBanner()
    {
        if (banner != null && banner.IsLoaded && banner.IsOnScreen)
        {
            banner.Hide();
        }
    }

    /// <summary>
    /// This method, DestroyBanner and IsBannerOnScreen all use banner without a null check, so
    /// CreateBanner must have run first.
    /// </summary>
    public void RefreshBanner()
    {
        banner.Refresh();
    }

    public void DestroyBanner()
    {
        GoogleMobileAd.DestroyBanner(banner.id);
    }

    public bool IsBannerOnScreen()
    {
        return banner.IsOnScreen;
    }

    public bool IsBannerReady()
    {
        if (banner == null) return false;
        return banner.IsLoaded;
    }

    public void StartInterstitial()
    {
        GoogleMobileAd.StartInterstitialAd();
    }

    /// <summary>
    /// Loading on close keeps an interstitial ready for the next request.
    /// </summary>
    private void HandleOnInterstitialClosed()
    {
        LoadInterstitial();
    }

    public bool IsInterstitialReady()
    {
        return GoogleMobileAd.IsInterstitialReady;
    }

    public void LoadInterstitial()
    {
        GoogleMobileAd.LoadInterstitialAd();
    }

    /// <summary>
    /// When nothing is ready, this starts a load instead of showing, so the caller sees no ad on
    /// this call.
    /// </summary>
    public void ShowInterstitial()
    {
        if (IsInterstitialReady())
        {
            GoogleMobileAd.ShowInterstitialAd();
        }
        else
        {
            LoadInterstitial();
        }
    }

    public void StartRewarded()
    {
        GoogleMobileAd.StartRewardedVideo();
    }

    private void HandleOnRewardedClosed()
    {
        LoadRewarded();
    }

    public bool IsRewardedVideoReady()
    {
        return GoogleMobileAd.IsRewardedVideoReady;
    }

    public void LoadRewarded()
    {
        GoogleMobileAd.LoadRewardedVideo();
    }

    public void ShowRewarded()
    {
        if (IsRewardedVideoReady())
        {
            GoogleMobileAd.ShowRewardedVideo();
        }
        else
        {
            LoadRewarded();
        }
    }

    /// <summary>
    /// The id and amount from the plugin are ignored; every reward event raises one OnGetReward.
    /// </summary>
    public void GetReward(string id, int amount)
    {
        // OWNREWARD
        Adman.CastGetReward();
    }
}
