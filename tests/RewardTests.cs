/*
 * Checks the reward flow in a running game: the free box, the glory box and the race end panel.
 * Each test starts the game or a race, drives it with the inherited Host, StartGame, StartRace,
 * Shown, Label and Logged helpers, then checks the static currency fields, scheduled
 * notifications, labels and what is visible.
 */
using System;
using System.Linq;
using System.Threading;
using DeviceNotifications;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RewardTests : GameTest
{
    [Fact]
    public void FreeBoxOpensThenWaitsWithANotification()
    {
        StartGame();
        Assert.True(Shown("Free Open") && !Shown("Free Next In"));
        Host.Press("Free Box Button");
        Host.Run(1);

        Assert.Equal((100, 5, 3), (GuiManager.coins, GuiManager.hardCoins, Scenes.engine.amount));
        LocalNotifications.Notification notification = Assert.Single(LocalNotifications.scheduled);
        Assert.Equal(("FreeReward", "Your free reward is ready!"), (notification.id, notification.title));
        Assert.InRange(notification.when, DateTime.Now.AddHours(4).AddSeconds(-3), DateTime.Now.AddHours(4).AddSeconds(2));
        Assert.True(Shown("Free Next In") && !Shown("Free Open"));
        // The wait is four hours, and the run has used up a few seconds, so only the tens digit of
        // the seconds is pinned.
        Assert.StartsWith("03:59:5", Label("Free Time"));

        // A second press while the box is waiting must grant nothing, so the coins stay at 100.
        Host.Press("Free Box Button");
        Assert.Equal(100, GuiManager.coins);
    }

    [Fact]
    public void FreeBoxCountsDownAndComesBack()
    {
        StartGame();
        // Shortening the wait to 2 seconds lets the countdown and the reopening be seen in real
        // time.
        Host.Find<FreeRewardManager>("Managers").waitSeconds = 2;
        Host.Press("Free Box Button");
        Host.Run(1);
        string before = Label("Free Time");
        // After one real second and one frame, the label still starts with 00:00:0 but has
        // changed, so it updates each frame.
        Thread.Sleep(1000);
        Host.Frame();
        Assert.Equal("00:00:0", Label("Free Time").Substring(0, 7));
        Assert.NotEqual(before, Label("Free Time"));

        // Roughly 2.1 seconds have now passed since opening, which is beyond the 2 second wait.
        Thread.Sleep(1100);
        Host.Run(1);
        Assert.True(Shown("Free Open") && !Shown("Free Next In"));
    }

    [Fact]
    public void GloryBoxNeedsItsPointsThenSpendsThem()
    {
        StartGame();
        Assert.Equal("0/10", Label("Glory Points"));
        Assert.True(Shown("Glory To Open") && !Shown("Glory Open") && !Shown("Glory Next In"));
        Host.Press("Glory Box Button");
        Assert.Equal(0, GuiManager.coins);

        // Points are set directly, and the menu is reloaded before the panel is expected to show
        // the open state.
        GloryRewardManager.instance.gloryPoints = 12;
        UnityEngine.SceneManagement.SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Assert.True(Shown("Glory Open") && !Shown("Glory To Open"));
        Host.Press("Glory Box Button");
        Host.Run(1);

        // Opening costs 10 of the 12 points, which leaves 2.
        Assert.Equal((300, 10, 5, 2), (GuiManager.coins, GuiManager.hardCoins, Scenes.nitro.amount, GloryRewardManager.instance.gloryPoints));
        Assert.Equal("2/10", Label("Glory Points"));
        Assert.True(Shown("Glory Next In") && !Shown("Glory Open"));
    }

    [Fact]
    public void FirstPlaceOpensTheEndPanelWithItsRewards()
    {
        StartRace("Desert");
        // Logged returns the log text written while EndGame runs, so the reported scores can be
        // checked.
        string log = Logged(() => GuiManager.EndGame(1));

        Assert.Equal(("YOU WIN", "1", "st"), (Label("Result"), Label("Position"), Label("Ordinal")));
        Assert.True(Host.Find<Toggle>("Star 3").isOn);
        Assert.Equal(("+100", "+12", "+500", "+5", "Race Pack"), (Label("Px"), Label("Rank"), Label("Coins Won"), Label("Hard Coins Won"), Label("Pack")));
        Assert.Equal("Race Pack", Host.Find<Image>("Pack Icon").sprite.name);
        Assert.Equal((550, 5, 12, 3, 2), (GuiManager.coins, GuiManager.hardCoins, GuiManager.rank, GloryRewardManager.instance.gloryPoints, Scenes.gloves.amount));
        Assert.Contains("ReportScore trophies 12", log);
        Assert.Contains("ReportProgress winner 100", log);

        // Time is frozen first, so the check that Continue sets timeScale back to 1 means
        // something.
        Time.timeScale = 0;
        Host.Press("Continue");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("Garage"));
    }

    [Theory]
    [InlineData(2, "YOU WIN", "nd", "+8", "+300", 2)]
    [InlineData(3, "YOU WIN", "rd", "+4", "+150", 1)]
    [InlineData(7, "YOU LOSE", "th", "-5", "+50", 0)]
    public void OtherPlacesGetTheirOwnRewards(int position, string result, string ordinal, string rank, string coins, int stars)
    {
        StartRace("Desert");
        // Only first place reports the winner progress.
        Assert.DoesNotContain("winner", Logged(() => GuiManager.EndGame(position)));

        Assert.Equal((result, ordinal, rank, coins), (Label("Result"), Label("Ordinal"), Label("Rank"), Label("Coins Won")));
        Assert.Equal(stars, new[] { "Star 1", "Star 2", "Star 3" }.Count(s => Host.Find<Toggle>(s).isOn));
        // Lower places show neither the hard coins row nor the pack row.
        Assert.False(Shown("Resource Hard Coins") || Shown("Resource Pack"));
        // int.Parse accepts the sign in "+8" or "-5", so the shown rank must equal the stored rank
        // change.
        Assert.Equal(int.Parse(rank), GuiManager.rank);
    }
}
