/*
 * Test buttons that call into Adman, plus a reward counter in a Text field that goes up by one on
 * each OnGetReward event.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class AdmanButtons : MonoBehaviour
{
    public Text reward;

    private void OnEnable()
    {
        Adman.OnGetReward += GetReward;
    }

    private void OnDisable()
    {
        Adman.OnGetReward -= GetReward;
    }

    private void GetReward()
    {
        // The Text must already hold an integer such as 0; Convert.ToInt32 throws on empty or
        // non-numeric text.
        reward.text = (Convert.ToInt32(reward.text) + 1).ToString();
    }

    public void ShowBanner ()
    {
        Adman.instance.ShowBanner();
    }

    public void HideBanner ()
    {
        Adman.instance.HideBanner();
    }

    public void ShowInterstitial ()
    {
        Adman.instance.ShowInterstitial();
    }

    /// <summary>
    /// The readiness check only changes the log message; ShowRewardedAd is called either way. Every
    /// rewarded mediation entry is then logged.
    /// </summary>
    public void ShowRewardedVideo ()
    {
        if (Adman.instance.CheckRewardedAdIsReady())
        {
            Debug.Log("Rewarded is ready");
            Adman.instance.ShowRewardedAd();
        }
        else
        {
            Debug.Log("Rewarded is NOT ready");
            Adman.instance.ShowRewardedAd();
        }
            

        if (AdmanReader.instance.rewardedMediation != null && AdmanReader.instance.rewardedMediation.Count > 0)
        {
            foreach (AdmanReader.networks element in AdmanReader.instance.rewardedMediation)
            {
                Debug.Log(element.ToString());
            }
        }
        else
        {
            Debug.Log("Mediation list empty");
        }
    }

    public void ShowNetworkA ()
    {
        Adman.instance.ShowInterstitial(AdmanReader.networks.admob, true);
    }

    public void ShowNetworkB ()
    {
        // unityAds has no case in Adman.ShowFullScreenNetwork, so this shows the AdsKraken
        // interstitial, or the first ad if that hasn't run yet.
        Adman.instance.ShowInterstitial(AdmanReader.networks.unityAds, true);
    }
}
