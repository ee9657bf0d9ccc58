/*
 * Routes banner, interstitial and rewarded requests to the AdMob, Appodeal or in-house AdsKraken
 * managers found among this object's children. Networks are tried in the order given by
 * AdmanReader's mediation lists. Nothing is set up until AdmanReader raises OnRead. Initialize
 * then finds the child managers, schedules the banner, starts the interstitial cooldown and may
 * load the next scene. A successful interstitial or rewarded show restarts that cooldown through
 * WaitTime, and ShowInterstitial shows nothing until ActiveWaiterFlag has fired. Other objects
 * reach the latest instance through the static instance field and listen to the static OnGetReward
 * and OnSendMsg events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Adman : MonoBehaviour
{
    #region EVENT HANDLER

    /// <summary>
    /// Raised through CastGetReward, which AdmobManager calls when a rewarded video pays out.
    /// </summary>
    public static event EventHandler OnGetReward;
    public delegate void EventHandler();

    public static event EventHandlerString OnSendMsg;
    public delegate void EventHandlerString(string s);

    /// <summary>
    /// Invokes the event only when it has subscribers, so calling it with none attached does
    /// nothing instead of throwing a NullReferenceException.
    /// </summary>
    public static void CastGetReward()
    {
        if (OnGetReward != null)
        {
            OnGetReward();
        }
    }

    /// <summary>
    /// Same null guard as CastGetReward; AdmanReader uses it for the status lines shown while it
    /// loads its configuration.
    /// </summary>
    public static void SendMsg(string text)
    {
        if (OnSendMsg != null)
        {
            OnSendMsg(text);
        }
    }

    #endregion

    #region INSTANCE

    /// <summary>
    /// Set in Awake. Each new Adman overwrites it, and DontDestroyOnLoad keeps the object alive
    /// across scene loads.
    /// </summary>
    public static Adman instance;

    #endregion

    public bool showFirstAd = true;
    public bool autoShowBanner = true;

    public bool loadNextScene = true;
    public string nextScene;

    /// <summary>
    /// False while the interstitial cooldown runs. WaitTime clears it, and ActiveWaiterFlag sets it
    /// once AdmanReader.instance.time seconds have passed.
    /// </summary>
    private bool waiterFlag;

    private AdmobManager admobManager;
    private AppodealManager appodealManager;
    private AdsKrakenManager adsKrakenManager;

    private int sdkLevel;
    /// <summary>
    /// A plain field that starts false, so ShowFirstAd fires once per run of the app.
    /// </summary>
    private bool firstAdShowed = false;

    /// <summary>
    /// Network whose banner was last shown, or none. HideBanner leaves it unchanged, so a later
    /// ShowBanner goes straight back to the same network.
    /// </summary>
    private AdmanReader.networks currentBanner;

    private void OnEnable()
    {
        // Initialize needs the mediation lists and the time value, so it waits for the reader's
        // OnRead event instead of running in Start.
        AdmanReader.OnRead += Initialize;
    }

    private void OnDisable()
    {
        AdmanReader.OnRead -= Initialize;
    }

    private void Awake()
    {
        instance = this;

        // Reads the Android API level once at startup and keeps it in sdkLevel.
        sdkLevel = GetSDKLevel();
    }

    private void Start()
    {
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Runs each time AdmanReader raises OnRead. The child managers are looked up here, and
    /// InitBanner defers the first banner attempt by 10 seconds.
    /// </summary>
    private void Initialize()
    {
        admobManager = gameObject.GetComponentInChildren<AdmobManager>();
        adsKrakenManager = gameObject.GetComponentInChildren<AdsKrakenManager>();
        appodealManager = gameObject.GetComponentInChildren<AppodealManager>();

        InitBanner();
        SendMsg(SentencesReader.instance.Translation(3));
        // Starts the cooldown, so no regular interstitial can appear until the configured time has
        // passed.
        WaitTime();

        if (loadNextScene)
            SceneManager.LoadScene(nextScene);
    }

    /// <summary>
    /// Returns true when it uses up the first-ad slot, even if AdsKraken had nothing to show and
    /// the mediation list was tried instead. firstAdShowed is set before the nested
    /// ShowInterstitial call, so that call's own first-ad check returns false and doesn't recurse.
    /// </summary>
    private bool ShowFirstAd()
    {
        if (!showFirstAd || firstAdShowed)
        {
            return false;
        }

        firstAdShowed = true;

        ShowInterstitial(AdmanReader.networks.adsKraken, true);

        return true;
    }

    private void WaitTime()
    {
        waiterFlag = false;

        Invoke("ActiveWaiterFlag", AdmanReader.instance.time);
    }

    private void ActiveWaiterFlag()
    {
        waiterFlag = true;
    }

    public AdmanReader.networks GetCurrentBanner()
    {
        return currentBanner;
    }

    #region BANNER

    private void InitBanner()
    {
        if (autoShowBanner)
        {
            // AdmobManager creates its banner only 2 seconds after its own Start, and
            // IsBannerReady stays false until that banner has loaded.
            Invoke("ShowBanner", 10);
        }
    }

    public void ShowBanner()
    {
        // With no current banner, the mediation list is walked. Otherwise only the current network
        // is retried; if it isn't ready, ShowBannerNetwork resets currentBanner to none, so the
        // next call walks the list again.
        if (currentBanner == AdmanReader.networks.none)
        {
            LoopBannerMediation(AdmanReader.instance.bannerMediation);
        }
        else
        {
            ShowBannerNetwork(currentBanner);
        }

        Debug.Log("SHOW Banner " + currentBanner.ToString());
    }

    public void HideBanner()
    {
        if (currentBanner == AdmanReader.networks.none)
        {
            return;
        }

        // Hides the banner on every network in the banner list, not only the current one.
        // currentBanner is kept so ShowBanner can restore it.
        for (int i = 0; i < AdmanReader.instance.bannerMediation.Count; i++)
        {
            HideBannerNetwork(AdmanReader.instance.bannerMediation[i]);
        }

        Debug.Log("HIDE Banner " + currentBanner.ToString());
    }

    /// <summary>
    /// Stops at the first network that actually shows. Example: [next, admob, appodeal] skips next,
    /// shows AdMob if its banner is loaded, and asks Appodeal only otherwise.
    /// </summary>
    private void LoopBannerMediation(List<AdmanReader.networks> mediationList)
    {
        for (int i = 0; i < mediationList.Count; i++)
        {
            AdmanReader.networks network = ShowBannerNetwork(mediationList[i]);

            if (network != AdmanReader.networks.none)
            {
                break;
            }
        }
    }

    /// <summary>
    /// Returns the network shown, or none. Only admob and appodeal can show a banner; next, none,
    /// unityAds and adsKraken all return none.
    /// </summary>
    private AdmanReader.networks ShowBannerNetwork(AdmanReader.networks network)
    {
        AdmanReader.networks r = AdmanReader.networks.none;

        if (network == AdmanReader.networks.next)
        {
            return r;
        }

        switch (network)
        {
            case AdmanReader.networks.admob:
                if (admobManager.IsBannerReady())
                {
                    r = network;
                    currentBanner = r;
                    admobManager.ShowBanner();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Banner Ad", "Admob");
                }
                break;

            case AdmanReader.networks.appodeal:
                if (appodealManager != null && appodealManager.IsBannerReady())
                {
                    r = network;
                    currentBanner = r;
                    appodealManager.ShowBanner();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Banner Ad", "Appodeal");
                }
                break;
        }

        // Written on every path, so a failed attempt clears the current banner instead of leaving
        // the previous network recorded.
        currentBanner = r;
        return r;
    }

    private AdmanReader.networks HideBannerNetwork(AdmanReader.networks network)
    {
        AdmanReader.networks r = AdmanReader.networks.none;

        switch (network)
        {
            case AdmanReader.networks.admob:
                admobManager.HideBanner();
                break;

            case AdmanReader.networks.appodeal:
                if (appodealManager != null)
                {
                    appodealManager.HideBanner();
                }
                break;
        }

        return r;
    }


    #endregion

    #region INTERSTITIAL

    /// <summary>
    /// Checks only the topsecret flag and the cooldown. It doesn't ask any network whether an
    /// interstitial is loaded, so true doesn't promise that ShowInterstitial will display anything.
    /// </summary>
    public bool CheckInterstitialIsReady()
    {
        // TOPSECRET CHECK
        if (SerializationManager.ReadFileBool("topsecret"))
        {
            return false;
        }

        if (!waiterFlag)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Checks run in this order: the stored topsecret flag blocks everything; then the cooldown,
    /// unless ignoreWait is set; then the once-per-run first ad; then the requested network; then
    /// the full-screen mediation list. When the first ad fires, the requested network is not shown
    /// on this call.
    /// </summary>
    public void ShowInterstitial(AdmanReader.networks network, bool ignoreWait = false)
    {
        // TOPSECRET CHECK
        if (SerializationManager.ReadFileBool("topsecret"))
        {
            return;
        }

        // WAITER CHECK
        if (!ignoreWait && !waiterFlag)
        {
            return;
        }

        // FIRST AD CHECK
        if (ShowFirstAd())
        {
            return;
        }

        // SHOW INCOMING NETWORK
        if (ShowFullScreenNetwork(network))
        {
            return;
        }

        // SHOW MEDIATION
        LoopFullScreenMediation(AdmanReader.instance.fullScreenMediation);
    }

    /// <summary>
    /// Unlike the overload that takes a network, this one skips the first-ad check and goes
    /// straight to the mediation list.
    /// </summary>
    public void ShowInterstitial()
    {
        // TOPSECRET CHECK
        if (SerializationManager.ReadFileBool("topsecret"))
        {
            return;
        }

        // WAITER CHECK
        if (!waiterFlag)
        {
            return;
        }

        // SHOW MEDIATION
        LoopFullScreenMediation(AdmanReader.instance.fullScreenMediation);
    }

    /// <summary>
    /// Stops at the first network that shows. If none is ready, nothing is displayed and the
    /// cooldown is not restarted.
    /// </summary>
    private void LoopFullScreenMediation(List<AdmanReader.networks> mediationList)
    {
        for (int i = 0; i < mediationList.Count; i++)
        {
            if (ShowFullScreenNetwork(mediationList[i]))
            {
                break;
            }
        }
    }

    /// <summary>
    /// Every value other than next, admob and appodeal, including none and unityAds, falls to the
    /// default branch. That branch shows the AdsKraken interstitial when it is ready.
    /// </summary>
    private bool ShowFullScreenNetwork(AdmanReader.networks network)
    {
        bool r = false;

        if (network == AdmanReader.networks.next)
        {
            return r;
        }

        switch (network)
        {
            case AdmanReader.networks.admob:
                if (admobManager.IsInterstitialReady())
                {
                    r = true;
                    admobManager.ShowInterstitial();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial", "Admob");
                }
                break;

            case AdmanReader.networks.appodeal:
                if (appodealManager != null && appodealManager.IsInterstitialReady())
                {
                    r = true;
                    appodealManager.ShowInterstitial();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial", "Appodeal");
                }
                break;

            default: // ADSKRAKEN
                if (adsKrakenManager.IsReady())
                {
                    r = true;
                    adsKrakenManager.ShowInterstitial();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Interstitial", "AdsKraken");
                }
                break;
        }

        // A shown ad restarts the cooldown, so the next interstitial must wait the full configured
        // time again.
        if (r) { WaitTime(); }
        return r;
    }


    #endregion

    #region REWARDED

    /// <summary>
    /// True as soon as any admob or appodeal entry in the rewarded list has a video ready. Other
    /// networks always count as not ready, and an empty list gives false.
    /// </summary>
    public bool CheckRewardedAdIsReady()
    {
        bool r = false;

        for (int i = 0; i < AdmanReader.instance.rewardedMediation.Count; i++)
        {
            if (CheckRewardedMediation(AdmanReader.instance.rewardedMediation[i]))
            {
                r = true;
                break;
            }
        }

        return r;
    }

    public bool CheckRewardedAdIsReady(AdmanReader.networks network)
    {
        return CheckRewardedMediation(network);
    }

    public void ShowRewardedAd()
    {
        LoopRewardedMediation(AdmanReader.instance.rewardedMediation);
    }

    /// <summary>
    /// Tries the requested network first, then the whole rewarded list, which may ask the same
    /// network again.
    /// </summary>
    public void ShowRewardedAd(AdmanReader.networks network)
    {
        if (ShowRewardedNetwork(network))
        {
            return;
        }

        LoopRewardedMediation(AdmanReader.instance.rewardedMediation);
    }

    private bool CheckRewardedMediation(AdmanReader.networks network)
    {
        bool r = false;

        switch (network)
        {
            case AdmanReader.networks.admob:
                r = admobManager.IsRewardedVideoReady();
                break;
            case AdmanReader.networks.appodeal:
                if (appodealManager != null)
                {
                    r = appodealManager.IsRewardedVideoReady();
                }
                else
                {
                    r = false;
                }
                break;
        }

        return r;
    }

    private void LoopRewardedMediation(List<AdmanReader.networks> mediationList)
    {
        for (int i = 0; i < mediationList.Count; i++)
        {
            if (ShowRewardedNetwork(mediationList[i]))
            {
                break;
            }
        }
    }

    private bool ShowRewardedNetwork(AdmanReader.networks network)
    {
        bool r = false;

        if (network == AdmanReader.networks.next)
        {
            return r;
        }

        switch (network)
        {
            case AdmanReader.networks.admob:
                if (admobManager.IsRewardedVideoReady())
                {
                    r = true;
                    admobManager.ShowRewarded();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Rewarded Ad", "Admob");
                }
                break;

            case AdmanReader.networks.appodeal:
                if (appodealManager != null && appodealManager.IsRewardedVideoReady())
                {
                    r = true;
                    appodealManager.ShowRewardedAd();
                    AnalyticsManager.instance.SendEvent("Adman", "Show Rewarded Ad", "Appodeal");
                }
                break;
        }

        // Rewarded shows also restart the interstitial cooldown, so an interstitial can't follow a
        // rewarded video straight away.
        if (r) { WaitTime(); }
        return r;
    }

    #endregion

	#region SDK_VERSION

	/// <summary>
	/// Reads the static SDK_INT field of android.os.Build.VERSION through raw JNI calls, giving the
	/// device's Android API level. It needs an Android Java runtime to be present.
	/// </summary>
	public int GetSDKLevel()
    {
        System.IntPtr clsVersion = AndroidJNI.FindClass("android.os.Build$VERSION");
        System.IntPtr fieldId = AndroidJNI.GetStaticFieldID(clsVersion, "SDK_INT", "I");
        int apiLevel = AndroidJNI.GetStaticIntField(clsVersion, fieldId);
        return apiLevel;
    }

    #endregion
}
