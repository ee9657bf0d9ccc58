/*
 * Drives the boot and ad flow as a player would and checks its visible effects. Ad settings come
 * from a sheet whose version is compared with the saved one. Banners, interstitials, rewarded
 * videos and house ads are then checked for network order, timing and blocking. Console output is
 * captured with Logged, since the stub's Debug.Log writes there.
 */
using System.Collections.Generic;
using AppodealAds.Unity.Api;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class AdsTests : GameTest
{
    /// <summary>
    /// The banner and rewarded order that the downloaded sheet yields, used as the expected list in
    /// several tests.
    /// </summary>
    private static readonly List<AdmanReader.networks> sheetBanner = new List<AdmanReader.networks> { AdmanReader.networks.admob, AdmanReader.networks.appodeal };

    [Fact]
    public void SettingsAreReadFromTheSheetThenMainMenuLoads()
    {
        List<string> messages = new List<string>();
        Adman.OnSendMsg += messages.Add;
        Scenes.Start();
        Host.Frame();
        // One frame after start the boot label has reached the download step, before Host.Run lets
        // it finish.
        Assert.Equal("Downloading ad settings...", Label("Boot Msg"));
        Host.Run(1);
        Adman.OnSendMsg -= messages.Add;

        Assert.Equal(new[] { "Checking connection...", "Downloading ad settings...", "Ready! Loading game..." }, messages);
        Assert.Equal(30, AdmanReader.instance.time);
        Assert.Equal(sheetBanner, AdmanReader.instance.bannerMediation);
        Assert.Equal(sheetBanner, AdmanReader.instance.rewardedMediation);
        Assert.Equal(new[] { AdmanReader.networks.admob, AdmanReader.networks.appodeal, AdmanReader.networks.adsKraken }, AdmanReader.instance.fullScreenMediation);
        Assert.Equal(2, PlayerPrefs.GetInt("sheetVersion"));
        // The third full-screen entry is saved under index 2, matching the three-network list
        // asserted above.
        Assert.Equal("adsKraken", PlayerPrefs.GetString("fullScreenMediation2"));
        Assert.True(Shown("Garage"));
    }

    [Fact]
    public void SavedSettingsServeWhenTheSheetIsNotNewer()
    {
        // Saved version 2 equals the sheet's version, so the saved values are used and the sheet's
        // lists are not applied.
        PlayerPrefs.SetInt("sheetVersion", 2);
        PlayerPrefs.SetFloat("adTime", 12);
        PlayerPrefs.SetString("bannerMediation0", "appodeal");
        StartGame();

        Assert.Equal(12, AdmanReader.instance.time);
        Assert.Equal(new[] { AdmanReader.networks.appodeal }, AdmanReader.instance.bannerMediation);
        // No fullScreenMediation keys were saved, so that list comes out empty.
        Assert.Empty(AdmanReader.instance.fullScreenMediation);
        Assert.True(Shown("Garage"));
    }

    [Fact]
    public void ANewerSheetIsSavedOnlyOnceFullyRead()
    {
        PlayerPrefs.SetInt("sheetVersion", 1);
        PlayerPrefs.SetString("bannerMediation2", "unityAds"); // version 1 had a longer banner list
        Scenes.Start();
        Host.Run(0.1f);
        Assert.Equal(2, AdmanReader.instance.sheetVersion);
        Assert.Equal(1, PlayerPrefs.GetInt("sheetVersion")); // closed now, the next launch downloads again

        Host.Run(1);
        // The stale third banner entry from version 1 is overwritten with "none" once the shorter
        // version 2 list is saved.
        Assert.Equal((2, "none"), (PlayerPrefs.GetInt("sheetVersion"), PlayerPrefs.GetString("bannerMediation2")));
    }

    [Fact]
    public void WithoutConnectionItRetriesEveryThreeSeconds()
    {
        Application.internetReachability = NetworkReachability.NotReachable;
        Scenes.Start();
        // At 2.5 s the first retry, three seconds after start, has not come yet, so the label
        // still shows the failure.
        Host.Run(2.5f);
        Assert.Equal("No connection. Retrying...", Label("Boot Msg"));

        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        // 2.5 + 1.5 = 4 s passes the 3 s retry, which now finds a connection and finishes boot.
        Host.Run(1.5f);
        Assert.Equal(sheetBanner, AdmanReader.instance.bannerMediation);
        Assert.True(Shown("Garage"));
    }

    [Fact]
    public void BannerShowsTenSecondsAfterTheSettingsAndHides()
    {
        StartGame();
        AdmanButtons buttons = new GameObject("Ad Buttons").AddComponent<AdmanButtons>();
        // 9 s after the settings the banner is still down; one more second reaches the 10 s mark.
        Host.Run(9);
        Assert.Equal(AdmanReader.networks.none, Adman.instance.GetCurrentBanner());

        Assert.Contains("AdMob banner shown", Logged(() => Host.Run(1)));
        Assert.Equal(AdmanReader.networks.admob, Adman.instance.GetCurrentBanner());
        Assert.Contains("AdMob banner hidden", Logged(buttons.HideBanner));
    }

    [Fact]
    public void BannerFallsToTheNextReadyNetwork()
    {
        StartGame();
        new GameObject("Ad Buttons").AddComponent<AdmanButtons>().ShowBanner(); // AdMob's banner is made 2 s after start

        // AdMob is skipped because its banner is not made yet, so Appodeal, second in the sheet
        // order, serves.
        Assert.Equal(AdmanReader.networks.appodeal, Adman.instance.GetCurrentBanner());
        Assert.True(Appodeal.bannerOnScreen);
        Adman.instance.HideBanner();
        Assert.False(Appodeal.bannerOnScreen);
    }

    [Fact]
    public void InterstitialsWaitTheSheetTimeAfterTheLastAd()
    {
        StartGame();
        // At 2 s the 30 s sheet time has not passed, so no interstitial is shown.
        Host.Run(2);
        Assert.DoesNotContain("interstitial", Logged(Adman.instance.ShowInterstitial));

        // 2 + 28 = 30 s reaches the sheet time, and the shown ad restarts the wait, which blocks
        // the immediate second call.
        Host.Run(28);
        Assert.Contains("AdMob interstitial shown", Logged(Adman.instance.ShowInterstitial));
        Assert.DoesNotContain("interstitial", Logged(Adman.instance.ShowInterstitial));
    }

    [Fact]
    public void TopsecretBlocksEveryInterstitial()
    {
        // With the saved topsecret flag neither the plain nor the forced interstitial call shows
        // anything.
        SerializationManager.SaveFile("topsecret", true);
        StartGame();
        Host.Run(30);

        Assert.DoesNotContain("Show Interstitial", Logged(() =>
        {
            Adman.instance.ShowInterstitial();
            Adman.instance.ShowInterstitial(AdmanReader.networks.admob, true);
            Host.Frame();
        }));
        // No ad opened, so input through the EventSystem stays on.
        Assert.True(EventSystem.current.enabled);
    }

    [Fact]
    public void RewardedVideoCountsTheReward()
    {
        StartGame();
        AdmanButtons buttons = new GameObject("Ad Buttons").AddComponent<AdmanButtons>();
        buttons.reward = new GameObject("Reward").AddComponent<Text>();
        buttons.reward.text = "0";

        // AdMob's rewarded video is not loaded before 2 s, so Appodeal serves and the reward label
        // goes from 0 to 1.
        Assert.Contains("Show Rewarded Ad, label=Appodeal", Logged(buttons.ShowRewardedVideo)); // AdMob loads 2 s after start
        Assert.Equal("1", buttons.reward.text);
        Host.Run(2);
        Assert.Contains("AdMob rewarded video shown", Logged(buttons.ShowRewardedVideo));
        Assert.Equal("2", buttons.reward.text);
    }

    [Fact]
    public void HouseAdShowsFirstAndClosesOrOpensItsUrl()
    {
        StartGame();
        Host.Run(10);
        Adman.instance.ShowInterstitial(AdmanReader.networks.admob, true);
        // Opening the house ad hides the banner and turns off the EventSystem so the menu takes no
        // taps beneath it.
        Assert.Contains("AdMob banner hidden", Logged(Host.Frame));
        Assert.False(EventSystem.current.enabled);

        // A tap at (50, 50) closes the ad, bringing back the banner and input.
        Host.Click(50, 50);
        Assert.Contains("AdMob banner shown", Logged(Host.Frame));
        Assert.True(EventSystem.current.enabled);
        Assert.Equal("https://example.com/apps/puzzle", Host.Find<AdsKrakenManager>("AdsKraken").currentUrl);

        Adman.instance.ShowInterstitial(AdmanReader.networks.adsKraken, true);
        Host.Frame();
        Host.Click(200, 360); // beside the image, sized to 768x512 in the middle of the screen
        Assert.DoesNotContain("OpenURL", Logged(Host.Frame));
        // The 768x512 image centred on 1280x720 spans x 256–1024 and y 104–616, so (1000, 600) is
        // inside and (200, 360) is not.
        Host.Click(1000, 600);
        Assert.Contains("OpenURL https://example.com/apps/puzzle", Logged(Host.Frame));
        Assert.True(EventSystem.current.enabled);
    }

    [Fact]
    public void HouseAdsStartOverWhenTheSavedIndexIsPastTheList()
    {
        // A saved index past the list restarts the house ads at the first entry.
        PlayerPrefs.SetInt("adsKrakenIndex", 2); // saved while the list was longer
        StartGame();
        Assert.Equal("https://example.com/apps/racer", Host.Find<AdsKrakenManager>("AdsKraken").currentUrl);
    }
}
