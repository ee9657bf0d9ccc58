// The host's part: starts the game, runs frames, taps what a player would and prints what the
// screens show, in one short pass through the game's scenes.
using System;
using DeviceNotifications;
using RGSK;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main()
    {
        // Subscribed before Scenes.Start so that a message raised while the first scene is
        // starting is printed as well.
        Adman.OnSendMsg += msg => Show("Boot screen", msg);
        Scenes.Start();
        Host.Run(1);
        Show("Ad settings", "version " + AdmanReader.instance.sheetVersion + ", " + AdmanReader.instance.time + " s between ads, banner [" + string.Join(", ", AdmanReader.instance.bannerMediation)
            + "], rewarded [" + string.Join(", ", AdmanReader.instance.rewardedMediation) + "], full screen [" + string.Join(", ", AdmanReader.instance.fullScreenMediation) + "]");
        Show("Main menu", Wallet() + ", garage " + Label("Garage Name") + " " + Label("Garage Order"));

        Host.Run(10);
        Show("Banner", Adman.instance.GetCurrentBanner().ToString());

        Host.Press("More Coins");
        Host.Press("Watch");
        Show("Rewarded video", Label("Msg") + " " + Wallet());

        Host.Press("More Hard Coins");
        Host.Press("Shop");
        Show("Shop", Label("Shop Amount") + " gold for " + Label("Shop Price") + " coins: " + Wallet());

        Host.Press("Arrow Right");
        Show("Garage", Label("Garage Name") + " " + Label("Garage Order") + ": " + Label("Unlock Info") + " (" + Label("Unlock Coins Label") + " coins or " + Label("Unlock Hard Coins Label") + " gold)");
        Host.Press("Unlock Coins");
        Show("Garage", Label("Garage Name") + " unlocked and selected: " + Scenes.viper.selected + ", cards " + Label("Garage Card 1 Name") + " and " + Label("Garage Card 2 Name") + "; " + Wallet());

        Host.Press("Free Box Button");
        // One frame runs so that per-frame code, such as a ClockManager's Update noticing the
        // newly saved end time, gets its turn first. Indexing scheduled[0] then needs at least one
        // notification to have been scheduled.
        Host.Run(1);
        LocalNotifications.Notification notification = LocalNotifications.scheduled[0];
        Show("Free box", "opened: " + Wallet() + ", engine cards " + Scenes.engine.amount + "; next in " + Label("Free Time") + ", notification \"" + notification.title + "\"");

        // The track name must be saved before the Race scene loads, because
        // StageManager.GetCurrentStage finds the stage by comparing this name with each stageName.
        // When none matches, it gives null.
        PlayerPrefs.SetString("TrackName", "Desert Mirror");
        UnityEngine.SceneManagement.SceneManager.LoadScene("Race");
        Host.Run(1);
        Show("Race", Label("Circuit Label") + ": mirror path " + Host.Find("Path Mirror").activeSelf + ", camera " + Host.Find<PlayerCamera>("Main Camera").cameraMode
            + ", weather " + (RenderSettings.skybox == null ? "clear" : RenderSettings.skybox.name));
        Host.Press("Camera Button");
        Show("Race", "camera " + Host.Find<PlayerCamera>("Main Camera").cameraMode + ", near clip " + Host.Find<Camera>("Main Camera").nearClipPlane);
        // Assigning Slider.value raises no change event in the UI used here, so ChangeSensitivity
        // is called directly afterwards to apply it.
        Host.Find<Slider>("Sensitivity").value = 5;
        Host.Find<SensitivityController>("Sensitivity").ChangeSensitivity();
        Show("Race", "sensitivity 5, steering factor " + Host.Find<Car_Controller>("Player Car").sensitivityFactor);

        // Calls the finish-line entry point directly with first place. An enabled RewardManager
        // then takes rewards[Min(1, count) - 1], the first entry, before the end panel is read.
        GuiManager.EndGame(1);
        Show("End panel", Label("Result") + ", " + Label("Position") + Label("Ordinal") + ", stars " + Host.Find<Toggle>("Star 3").isOn + ", xp " + Label("Px") + ", trophies " + Label("Rank")
            + ", coins " + Label("Coins Won") + ", gold " + Label("Hard Coins Won") + ", pack " + Label("Pack"));
        Host.Press("Continue");
        Host.Run(1);
        Show("Main menu", Wallet() + ", trophies " + GuiManager.rank + ", glory " + Label("Glory Points"));
    }

    private static string Label(string name) => Host.Find<Text>(name).text;

    /// <summary>
    /// Reads the on-screen labels rather than GuiManager.coins and hardCoins, so the output shows
    /// what the menu displays.
    /// </summary>
    private static string Wallet() => Label("Coins") + " coins, " + Label("Hard Coins") + " gold";

    private static void Show(string screen, string text) => Console.WriteLine("== " + screen + ": " + text);
}
