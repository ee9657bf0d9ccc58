/*
 * Wraps the Appodeal ad SDK for banners, interstitials and non-skippable videos, which serve as
 * rewarded ads. Start registers this object as the video listener before initializing, so video
 * callbacks reach it. Only a video closed after being watched to the end pays out, through
 * Adman.CastGetReward; the other callbacks just log.
 */
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using UnityEngine;

public class AppodealManager : MonoBehaviour, INonSkippableVideoAdListener
{
    public string appKey;

    private void Start()
    {
        Appodeal.setNonSkippableVideoCallbacks(this);
        // Ad types are bit flags combined with |, so this one call sets up all three kinds.
        Appodeal.initialize(appKey, Appodeal.INTERSTITIAL | Appodeal.BANNER | Appodeal.NON_SKIPPABLE_VIDEO);
    }

    public bool IsBannerReady()
    {
        return Appodeal.isLoaded(Appodeal.BANNER);
    }

    public void ShowBanner()
    {
        Appodeal.show(Appodeal.BANNER_BOTTOM);
    }

    public void HideBanner()
    {
        Appodeal.hide(Appodeal.BANNER);
    }

    public bool IsInterstitialReady()
    {
        return Appodeal.isLoaded(Appodeal.INTERSTITIAL);
    }

    public void ShowInterstitial()
    {
        Appodeal.show(Appodeal.INTERSTITIAL);
    }

    public bool IsRewardedVideoReady()
    {
        return Appodeal.isLoaded(Appodeal.NON_SKIPPABLE_VIDEO);
    }

    public void ShowRewardedAd()
    {
        Appodeal.show(Appodeal.NON_SKIPPABLE_VIDEO);
    }

    #region NON SKIPPABLE VIDEO CALLBACKS

    public void onNonSkippableVideoLoaded()
    {
        Debug.Log("Appodeal video loaded");
    }

    public void onNonSkippableVideoFailedToLoad()
    {
        Debug.Log("Appodeal video failed to load");
    }

    public void onNonSkippableVideoShown()
    {
        Debug.Log("Appodeal video shown");
    }

    public void onNonSkippableVideoFinished()
    {
        Debug.Log("Appodeal video finished");
    }

    /// <summary>
    /// finished is false when the video was closed early, and then nothing is granted.
    /// </summary>
    public void onNonSkippableVideoClosed(bool finished)
    {
        if (finished)
        {
            // OWNREWARD
            Adman.CastGetReward();
        }
    }

    #endregion
}
