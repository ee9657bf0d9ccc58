/*
 * Shows an in-house interstitial drawn with IMGUI: a dimmed full-screen backdrop, an image fetched
 * from a URL in AdsKrakenReader's list, and a close button. LoadAd picks the entry at the index
 * saved in PlayerPrefs, starts the image download and advances the index, so successive loads
 * rotate through the entries across sessions. It runs when the reader raises OnRead and again
 * after each close or click. ShowInterstitial only sets a flag. OnGUI then draws the ad every
 * frame while it is visible, disables the EventSystem and hides Adman's banner, and restores both
 * when the user closes or clicks the ad.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Draws solid tinted boxes by stretching Unity's white texture and tinting it with
/// GUI.backgroundColor. The color is restored afterwards so later GUI calls aren't tinted.
/// </summary>
public static class EditorGUITools
{
    private static readonly Texture2D backgroundTexture = Texture2D.whiteTexture;
    private static readonly GUIStyle textureStyle = new GUIStyle { normal = new GUIStyleState { background = backgroundTexture } };

    public static void DrawRect(Rect position, Color color, GUIContent content = null)
    {
        var backgroundColor = GUI.backgroundColor;
        GUI.backgroundColor = color;
        GUI.Box(position, content ?? GUIContent.none, textureStyle);
        GUI.backgroundColor = backgroundColor;
    }

    public static void LayoutBox(Color color, GUIContent content = null)
    {
        var backgroundColor = GUI.backgroundColor;
        GUI.backgroundColor = color;
        GUILayout.Box(content ?? GUIContent.none, textureStyle);
        GUI.backgroundColor = backgroundColor;
    }
}

public class AdsKrakenManager : MonoBehaviour
{
    /// <summary>
    /// Set in Start and never cleared, so IsReady is true from then on, even before a downloaded
    /// image has arrived.
    /// </summary>
    private bool isReady;

    [Header("Textures")]
    public Texture currentInterstitial;
    public Texture defaultInterstitial;
    public Texture closeButton;

    private Rect fullScreenCords;
    private Rect interstitialCords;
    private Rect closeButtonCords;

    [Header("Link")]
    public string currentUrl = string.Empty;
    public string defaultUrl = "https://play.google.com/store/apps/dev?id=DEVELOPER_ID";

    /// <summary>
    /// Saved index of the next entry to show. The setter wraps any value at or past the list's
    /// count to 0. Example: with 3 entries, storing 3 saves 0.
    /// </summary>
    public static int index
    {
        get => PlayerPrefs.GetInt("adsKrakenIndex", 0);
        set
        {
            if (AdsKrakenReader.instance.krakenList != null && value >= AdsKrakenReader.instance.krakenList.Count)
            {
                PlayerPrefs.SetInt("adsKrakenIndex", 0);
            }
            else
            {
                PlayerPrefs.SetInt("adsKrakenIndex", value);
            }
        }
    }

    private void OnEnable()
    {
        AdsKrakenReader.OnRead += LoadAd;
    }

    private void OnDisable()
    {
        AdsKrakenReader.OnRead -= LoadAd;
    }

    private void Start()
    {
        // Until a downloaded image arrives and RecalculateCords runs, the image is stretched over
        // the whole screen.
        fullScreenCords = new Rect(0, 0, Screen.width, Screen.height);
        interstitialCords = new Rect(0, 0, Screen.width, Screen.height);
        // The close button is a square one tenth of the screen width, 20 pixels from the top-left
        // corner; on a 1080-wide screen it is 108 pixels.
        closeButtonCords = new Rect(20, 20, Screen.width / 10, Screen.width / 10);

        isReady = true;
    }

    private bool isVisible;
    void OnGUI()
    {
        if (!isVisible)
            return;

        // Called every frame while the ad is visible; both helpers act only when the state
        // changes.
        OnOffEventSystem(false);
        OnOffBanner(false);

        // Black at alpha 180 of 255 darkens the game behind the ad.
        EditorGUITools.DrawRect(fullScreenCords, new Color32(0,0,0,180));
        GUI.DrawTexture(interstitialCords, currentInterstitial);
        
        // The close button is drawn and tested before the button that covers the image area.
        if (GUI.Button(closeButtonCords, closeButton, new GUIStyle()))
        {
            if (AnalyticsManager.instance != null)
            {
                AnalyticsManager.instance.SendEvent("AdsKraken", "Close Ad", string.Empty);
            }
            
            OnOffEventSystem(true);
            OnOffBanner(true);

            isVisible = false;

            OnClose();
        }

        if (GUI.Button(interstitialCords, string.Empty, new GUIStyle()))
        {
            if (AnalyticsManager.instance != null)
            {
                AnalyticsManager.instance.SendEvent("AdsKraken", "Click Ad", string.Empty);
            }

            OnOffEventSystem(true);
            OnOffBanner(true);

            // Opens currentUrl, which is still the default link when the list had no entry.
            Application.OpenURL(currentUrl);
            
            isVisible = false;

            OnClose();
        }
    }


    /// <summary>
    /// Returns early when already in the requested state. It hides only if Adman has a current
    /// banner. It restores only a banner it hid itself, through Adman.ShowBanner, which reshows the
    /// network HideBanner left in currentBanner.
    /// </summary>
    private void OnOffBanner (bool onOff)
    {
        if ((!onOff && bannerHidded) || (onOff && !bannerHidded))
        {
            return;
        }

        if (!onOff && Adman.instance.GetCurrentBanner() != AdmanReader.networks.none)
        {
            Adman.instance.HideBanner();
            bannerHidded = true;
        }
        else if (bannerHidded)
        {
            Adman.instance.ShowBanner();
            bannerHidded = false;
        }
    }

    private bool bannerHidded;

    private bool esState = true;
    private EventSystem currentEventSystem;

    /// <summary>
    /// Caches EventSystem.current on first use and toggles it only when esState differs, so uGUI
    /// buttons under the overlay can't be pressed while the ad is visible.
    /// </summary>
    private void OnOffEventSystem (bool onOff)
    {
        if (currentEventSystem == null)
        {
            currentEventSystem = EventSystem.current;
        }

        if (esState != onOff)
        {
            currentEventSystem.enabled = onOff;
            esState = onOff;
        }
    }

    /// <summary>
    /// Fits the image into a share of the screen, keeping its aspect ratio, and centers it.
    /// Example: a 1920×1080 screen with a 1000×500 image takes the landscape/landscape branch:
    /// width 1920/1.6666 ≈ 1152, height 576, left ≈ 384, top 252. A portrait image on that screen
    /// gets height 1080/1.08 = 1000.
    /// </summary>
    private void RecalculateCords()
    {
        if (currentInterstitial == null) return;

        float imageW;
        float imageH;

        float screenW;
        float screenH;

        imageW = currentInterstitial.width;
        imageH = currentInterstitial.height;

        screenW = Screen.width * 0.5f;
        screenH = Screen.height * 0.5f;

        if (Screen.width > Screen.height)
        {
            // LANDSCAPE

            if (imageW > imageH)
            {
                // IMAGE LANDSCAPE
                screenW = Screen.width / 1.6666f; // 3:5 ( width / height )
                screenH = screenW * (imageH / imageW);
            }
            else
            {
                // IMAGE PORTRAIT
                screenH = Screen.height / 1.08f; // 16:17 ASPECT RATIO
                screenW = screenH * (imageW / imageH);
            }
        }
        else
        {
            // PORTRAIT

            if (imageW > imageH)
            {
                // IMAGE LANDSCAPE
                screenW = Screen.width / 1.08f; // 16:17  ( width / height )
                screenH = screenW * (imageH / imageW);
            }
            else
            {
                // IMAGE PORTRAIT
                screenH = Screen.height / 1.6666f; // 3:5 ASPECT RATIO
                screenW = screenH * (imageW / imageH);
            }
        }

        float leftSide = (Screen.width * 0.5f) - (screenW * 0.5f);
        float topSide = (Screen.height * 0.5f) - (screenH * 0.5f);

        interstitialCords = new Rect(leftSide, topSide, screenW, screenH);
    }

    public void LoadAd()
    {
        // Defaults are set first, so with no list or an empty one the built-in texture and link
        // are shown.
        currentInterstitial = defaultInterstitial;
        currentUrl = defaultUrl;

        // Resets a saved index that points past a list that has since shrunk.
        if (AdsKrakenReader.instance.krakenList != null && AdsKrakenReader.instance.krakenList.Count <= index)
        {
            index = 0;
        }

        if (AdsKrakenReader.instance.krakenList != null && AdsKrakenReader.instance.krakenList.Count > index)
        {
            currentUrl = AdsKrakenReader.instance.krakenList[index].url;
            StartCoroutine(GetTexture(AdsKrakenReader.instance.krakenList[index].texture));
            // Advances once the download has started; the setter wraps to 0 at the end of the
            // list.
            index++;
        }
    }

    /// <summary>
    /// Until this finishes, the default image set by LoadAd is the one shown.
    /// </summary>
    private IEnumerator GetTexture (string textureUrl)
    {
        WWW www = new WWW(textureUrl);

        yield return www;

        if (www.texture != null)
        {
            currentInterstitial = www.texture;
            RecalculateCords();
        }

        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Only makes the ad visible; drawing happens in the following OnGUI calls.
    /// </summary>
    public void ShowInterstitial()
    {
        isVisible = true;
    }

    public bool IsReady()
    {
        return isReady;
    }

    /// <summary>
    /// Loads the next entry right after closing, so the following show uses the next ad in the
    /// list.
    /// </summary>
    private void OnClose()
    {
        LoadAd();
    }
}
