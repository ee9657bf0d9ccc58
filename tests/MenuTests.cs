/*
 * Checks the main menu after a normal start: coin labels and shops, the car carousel and its
 * unlock modes, garage slots and card upgrades. It also covers the limited offer, the name pop-up,
 * version notes and links. State lives in static fields and PlayerPrefs, so the last test reloads
 * MainMenu to show it is restored.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// The name of the sprite on an Image, which tells the enabled look (ButtonGood) from the
    /// disabled one (ButtonBad).
    /// </summary>
    private static string Sprite(string name) => Host.Find<Image>(name).sprite.name;

    [Fact]
    public void CoinLabelsFollowEveryChange()
    {
        StartGame();
        // Labels change as soon as the static fields are set, with no frame run in between.
        GuiManager.coins = 250;
        GuiManager.hardCoins = 7;

        Assert.Equal("250", Label("Coins"));
        Assert.Equal("7", Label("Hard Coins"));
    }

    [Fact]
    public void ShopSellsHardCoinsOnlyForEnoughCoins()
    {
        StartGame();
        GuiManager.coins = 99;
        // Hard coins cost 100 coins: at 99 the price turns red and pressing Shop changes nothing.
        Host.Press("More Hard Coins");
        Assert.Equal(Color.red, Host.Find<Text>("Shop Price").color);
        Host.Press("Shop");
        Assert.Equal((99, 0), (GuiManager.coins, GuiManager.hardCoins));

        GuiManager.coins = 150;
        Assert.Equal(Color.white, Host.Find<Text>("Shop Price").color);
        // 150 − 100 = 50 coins and 10 hard coins.
        Host.Press("Shop");
        Assert.Equal((50, 10), (GuiManager.coins, GuiManager.hardCoins));
    }

    [Fact]
    public void MoreCoinsForAVideoOrForHardCoins()
    {
        StartGame();
        Host.Press("More Coins");
        Assert.Equal("ButtonGood", Sprite("Watch"));
        Assert.Equal("ButtonBad", Sprite("Change"));
        // The video gives 500 coins and opens the message pop-up.
        Host.Press("Watch");
        Assert.Equal(500, GuiManager.coins);
        Assert.Equal("Congratulations, you have obtained 500 COINS.", Label("Msg"));
        Assert.True(Shown("Msg PopUp"));

        // Without 10 hard coins the change does nothing; with them it adds 1000 coins, so 500 +
        // 1000 = 1500.
        Host.Press("Change");
        Assert.Equal(500, GuiManager.coins);
        GuiManager.hardCoins = 10;
        Host.Press("Change");
        Assert.Equal((1500, 0), (GuiManager.coins, GuiManager.hardCoins));
    }

    [Fact]
    public void CarouselUnlocksACarWithCoins()
    {
        StartGame();
        Assert.Equal("Falcon 1/3", Label("Garage Name") + " " + Label("Garage Order"));
        Host.Press("Arrow Right");
        Assert.True(Shown("Unlock Panel"));
        Assert.False(Shown("Garage Card 1"));
        GuiManager.coins = 300;
        // The Viper costs 300 coins, so 300 − 300 = 0, and the bought car becomes the selected
        // one.
        Host.Press("Unlock Coins");

        Assert.Equal(0, GuiManager.coins);
        Assert.True(Scenes.viper.unlocked && Scenes.viper.selected && !Scenes.falcon.selected);
        Assert.False(Shown("Unlock Panel"));
        // After the unlock the second card shows Nitro instead of Engine.
        Assert.Equal("Nitro", Label("Garage Card 2 Name"));
    }

    [Fact]
    public void CarouselWrapsAndOffersOnlyTheCarsUnlockModes()
    {
        StartGame();
        Host.Press("Arrow Right");
        Assert.Equal("Viper 2/3", Label("Garage Name") + " " + Label("Garage Order"));
        // The Viper unlocks with coins or hard coins only, so the video button stays hidden.
        Assert.Equal((false, true, true, true), (Shown("Unlock Video"), Shown("Unlock Coins"), Shown("Or Hard Coins"), Shown("Unlock Hard Coins")));
        Assert.Equal(("300", "30", "ButtonBad"), (Label("Unlock Coins Label"), Label("Unlock Hard Coins Label"), Sprite("Unlock Coins")));
        Assert.Equal("Unlock this car spending  coins or gold", Label("Unlock Info"));
        // The indicator toggle for position 2 of 3 is on.
        Assert.True(Host.Find<Toggle>("Ball 2").isOn);

        // From Viper two steps left pass Falcon and wrap to Thunder, and one step right from
        // Thunder wraps back to Falcon.
        Host.Press("Arrow Left");
        Host.Press("Arrow Left");
        Assert.Equal("Thunder 3/3", Label("Garage Name") + " " + Label("Garage Order"));
        Assert.Equal((true, false, false), (Shown("Unlock Video"), Shown("Unlock Coins"), Shown("Unlock Hard Coins")));
        Assert.Equal("Unlock this car watching a video", Label("Unlock Info"));
        Host.Press("Arrow Right");
        Assert.Equal("Falcon 1/3", Label("Garage Name") + " " + Label("Garage Order"));
    }

    [Fact]
    public void CarouselOpensTheCoinsPopUpsUntilThereIsEnoughMoney()
    {
        StartGame();
        // One coin short of 300, so the coin button opens the coins pop-up, and with 0 of 30 hard
        // coins the other opens the hard coins pop-up.
        GuiManager.coins = 299;
        Host.Press("Arrow Right");
        Host.Press("Unlock Coins");
        Assert.True(Shown("Coins PopUp"));
        Host.Press("Unlock Hard Coins");
        Assert.True(Shown("Hard Coins PopUp"));
        Assert.Equal(299, GuiManager.coins);
        Assert.False(Scenes.viper.unlocked);

        // 30 hard coins pay exactly, leaving 0 and the coins untouched.
        GuiManager.hardCoins = 30;
        Host.Press("Unlock Hard Coins");
        Assert.Equal((299, 0), (GuiManager.coins, GuiManager.hardCoins));
        Assert.True(Scenes.viper.unlocked && Scenes.viper.selected);
    }

    [Fact]
    public void CarouselUnlocksAVideoCarAfterItsVideo()
    {
        StartGame();
        // Left from the first car wraps to Thunder, the car unlocked by video.
        Host.Press("Arrow Left");
        Host.Press("Unlock Video");

        Assert.True(Scenes.thunder.unlocked && Scenes.thunder.selected);
        Assert.False(Shown("Unlock Panel"));
    }

    [Fact]
    public void GarageSlotsSwapInAnUnlockedItem()
    {
        StartGame();
        Assert.Equal(("Selected", "Selected", "Use", "Locked"), (Label("Slot Car Button Label"), Label("Slot Driver Button Label"), Label("Slot Sam Button Label"), Label("Slot Kim Button Label")));
        // Sam moves into the driver slot and Alex into the slot Sam left, and the selection
        // follows.
        Host.Press("Slot Sam Button");
        Assert.Equal(Scenes.sam, Host.Find<ItemSetter>("Slot Driver").item);
        Assert.Equal(Scenes.alex, Host.Find<ItemSetter>("Slot Sam").item);
        Assert.True(Scenes.sam.selected && !Scenes.alex.selected);

        // Kim is locked, so pressing leaves Kim in place and unselected.
        Host.Press("Slot Kim Button");
        Assert.Equal(Scenes.kim, Host.Find<ItemSetter>("Slot Kim").item);
        Assert.False(Scenes.kim.selected);
    }

    [Fact]
    public void CardUpgradesWithEnoughCardsAndCoins()
    {
        StartGame();
        Assert.Equal(("1", "Engine", "0/5", false), (Label("Garage Card 1 Level"), Label("Garage Card 1 Name"), Label("Garage Card 1 Amount"), Shown("Garage Card 1 Upgrade")));
        // 6 cards exceed the 5 needed at level 1, which shows the 100-coin upgrade button; 99
        // coins are not enough.
        Scenes.engine.amount = 6;
        Assert.True(Shown("Garage Card 1 Upgrade"));
        Assert.Equal("100", Label("Garage Card 1 Upgrade Label"));
        GuiManager.coins = 99;
        Host.Press("Garage Card 1 Upgrade");
        Assert.Equal(1, Scenes.engine.level);

        GuiManager.coins = 100;
        Host.Press("Garage Card 1 Upgrade");
        // The upgrade uses 5 of 6 cards and 100 coins; level 2 needs 10 cards, so 1/10 and a bar
        // filled to 0.1.
        Assert.Equal((2, 1, 0), (Scenes.engine.level, Scenes.engine.amount, GuiManager.coins));
        Assert.Equal(("2", "1/10", false), (Label("Garage Card 1 Level"), Label("Garage Card 1 Amount"), Shown("Garage Card 1 Upgrade")));
        Assert.Equal(0.1f, Host.Find<Image>("Garage Card 1 Bar").fillAmount);
    }

    [Fact]
    public void LimitedOfferOpensItsPackOnlyAfterItsOwnVideo()
    {
        StartGame();
        Host.Press("More Coins");
        // The More Coins video gives coins only, not the offer's pack.
        Host.Press("Watch");
        Assert.Equal((0, 0), (GuiManager.hardCoins, Scenes.tires.amount));

        Host.Press("Limited Offer Video");
        // The offer's own video adds 20 hard coins and 10 tire cards and leaves the 500 coins.
        Assert.Equal((20, 10, 500), (GuiManager.hardCoins, Scenes.tires.amount, GuiManager.coins));
    }

    [Fact]
    public void NamesAreAskedUntilSetAndShown()
    {
        StartGame();
        Assert.True(Shown("Names PopUp"));
        Host.Find<InputField>("Name Input").text = "Ana";
        // With only a player name, the team falls back to "New Team" and the pop-up comes back on
        // the next menu load.
        Host.Press("Names OK");
        Assert.Equal(("Ana", "New Team"), (PlayerManager.playerName, PlayerManager.teamName));

        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Assert.Equal("Ana", Label("PlayerName"));
        Assert.True(Shown("Names PopUp"));
        Host.Find<InputField>("Team Input").text = "Rockets";
        // Setting the team through the profile stops the pop-up from opening.
        Host.Press("Profile Save");
        SceneManager.LoadScene("MainMenu");
        Host.Frame();
        Assert.False(Shown("Names PopUp"));
    }

    [Fact]
    public void VersionNotesOpenOncePerVersion()
    {
        StartGame();
        Assert.False(Shown("Version Notes"));
        // The notes open 2 s after the menu loads; once seen for version 1.0 they stay closed on
        // the next load.
        Host.Run(2);
        Assert.True(Shown("Version Notes"));
        Assert.Equal("Version 1.0 News", Label("Version Title"));

        SceneManager.LoadScene("MainMenu");
        Host.Run(3);
        Assert.False(Shown("Version Notes"));
    }

    [Fact]
    public void LinksAndFinder()
    {
        StartGame();
        Assert.Contains("OpenURL https://example.com/privacy", Logged(() => Host.Press("Privacy Policy")));
        // A lower-case search finds the object named "Garage"; an unknown name gives null.
        Assert.Equal(Host.Find("Garage"), GoFinder.Search("garage"));
        Assert.Null(GoFinder.Search("nowhere"));
    }

    [Fact]
    public void SavedStateSurvivesASceneLoad()
    {
        StartGame();
        GuiManager.coins = 400;
        GuiManager.hardCoins = 4;
        Scenes.nitro.amount = 3;
        Host.Press("Arrow Right");
        Host.Press("Unlock Coins");
        // 400 − 300 leaves 100 coins; reloading the menu shows the bought Viper in the car slot
        // and Nitro's 3 cards out of 5.
        SceneManager.LoadScene("MainMenu");
        Host.Frame();

        Assert.Equal(("100", "4"), (Label("Coins"), Label("Hard Coins")));
        Assert.Equal("Viper 2/3", Label("Garage Name") + " " + Label("Garage Order"));
        Assert.Equal(Scenes.viper, Host.Find<ItemSetter>("Slot Car").item);
        Assert.Equal("3/5", Label("Garage Card 2 Amount"));
    }
}
