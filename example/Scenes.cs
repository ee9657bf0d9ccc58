// The game's scenes as their scene files would hold them (scenes are engine files and are not
// written here): the objects, the values set on them and the button wiring.
using System.Collections.Generic;
using RGSK;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    // Assets
    public static readonly CardInfo engine = Card("Engine"), tires = Card("Tires"), nitro = Card("Nitro"), helmet = Card("Helmet"), gloves = Card("Gloves");
    /// <summary>
    /// Static fields initialize in text order, so the five cards declared above already exist when
    /// the items and packs take them. Moving an item or pack line above them would hand it null
    /// cards.
    /// </summary>
    public static readonly ItemInfo falcon = Item("car1", "Falcon", ItemInfo.itemTypes.BIKE, engine, tires, 0, 0, true);
    /// <summary>
    /// Viper can be unlocked with soft or hard coins, priced 300 and 30. Falcon passes no modes, so
    /// its unlockBy list comes out empty.
    /// </summary>
    public static readonly ItemInfo viper = Item("car2", "Viper", ItemInfo.itemTypes.BIKE, engine, nitro, 300, 30, false, ItemInfo.unlockModes.softCoins, ItemInfo.unlockModes.hardCoins);
    /// <summary>
    /// Thunder costs 0 in both currencies, is not owned at start, and lists video as its only
    /// unlock mode.
    /// </summary>
    public static readonly ItemInfo thunder = Item("car3", "Thunder", ItemInfo.itemTypes.BIKE, tires, nitro, 0, 0, false, ItemInfo.unlockModes.video);
    /// <summary>
    /// Alex and Sam are owned from the start, but only Alex is also selected, because Item selects
    /// an owned item only when its id ends in "1".
    /// </summary>
    public static readonly ItemInfo alex = Item("driver1", "Alex", ItemInfo.itemTypes.DRIVER, helmet, gloves, 0, 0, true);
    public static readonly ItemInfo sam = Item("driver2", "Sam", ItemInfo.itemTypes.DRIVER, helmet, gloves, 0, 0, true);
    /// <summary>
    /// Kim is not owned and costs 200 soft coins, with no hard-coin price.
    /// </summary>
    public static readonly ItemInfo kim = Item("driver3", "Kim", ItemInfo.itemTypes.DRIVER, helmet, gloves, 200, 0, false, ItemInfo.unlockModes.softCoins);
    /// <summary>
    /// Pack takes coins, hard coins, one card and that card's count. The free pack gives 100 coins,
    /// 5 hard coins and 3 Engine cards; the race pack gives 50 coins, no hard coins and 2 Gloves
    /// cards.
    /// </summary>
    public static readonly BoosterPackInfo freePack = Pack("Free Box", 100, 5, engine, 3);
    public static readonly BoosterPackInfo gloryPack = Pack("Glory Box", 300, 10, nitro, 5);
    public static readonly BoosterPackInfo limitedPack = Pack("Limited Offer", 0, 20, tires, 10);
    public static readonly BoosterPackInfo racePack = Pack("Race Pack", 50, 0, gloves, 2);

    // The engine starts the Boot scene and builds each scene that the game loads.
    public static void Start()
    {
        // Two bare method groups have no type of their own, so the cast gives the conditional a
        // delegate type. A scene named "Race" then builds the race objects, and any other name
        // builds the main menu, so a new scene needs its own case here.
        SceneManager.sceneLoaded += (scene, mode) => (scene.name == "Race" ? (System.Action)Race : MainMenu)();
        // Host.Build runs Boot with loading on, so no Awake or OnEnable runs until all Boot
        // objects exist. Only after that are the active ones activated.
        Host.Build(Boot);
    }

    private static void Boot()
    {
        Go("SentencesReader").AddComponent<SentencesReader>();
        Go("AnalyticsManager").AddComponent<AnalyticsManager>();
        // The Adman object carries the ad components itself, and each of the three ad managers
        // below gets its own child object under it.
        GameObject adman = Go("Adman");
        // "MainMenu" is not "Race", so when a scene with this name loads, the handler set in Start
        // builds the main menu.
        adman.AddComponent<Adman>().nextScene = "MainMenu";
        adman.AddComponent<AdmanReader>().alternativeUrlSheet = "Sheets/AdSettings.tsv";
        adman.AddComponent<AdsKrakenReader>().urlSheet = "Sheets/HouseAds.tsv";
        Add<AdsKrakenManager>("AdsKraken", adman).closeButton = new Texture2D(64, 64);
        Add<AdmobManager>("Admob", adman);
        Add<AppodealManager>("Appodeal", adman).appKey = "APPODEAL_APP_KEY";
        // Go("Boot Canvas") runs first as an argument, so the canvas exists before the message
        // Text is made under it. AdmanMsgSetter then sits on the same object as that Text.
        Add<Text>("Boot Msg", Go("Boot Canvas")).gameObject.AddComponent<AdmanMsgSetter>();
    }

    private static void MainMenu()
    {
        GameObject managers = Go("Managers");
        // The GUI manager gets all six items, bikes and drivers alike, while the garage below
        // lists only the three bikes.
        managers.AddComponent<GuiManager>().gameItems = new List<ItemInfo> { falcon, viper, thunder, alex, sam, kim };
        managers.AddComponent<FreeRewardManager>().pack = freePack;
        managers.AddComponent<GloryRewardManager>().pack = gloryPack;
        managers.AddComponent<ContentSetter>();
        Go("EventSystem").AddComponent<EventSystem>();

        GameObject canvas = Go("Canvas");
        // Add returns the Text component, so the setter is added through its gameObject and ends
        // up on the same object as the Text it sits beside.
        Add<Text>("Coins", canvas).gameObject.AddComponent<CoinsSetter>();
        Add<Text>("Hard Coins", canvas).gameObject.AddComponent<HardCoinsSetter>();
        Add<Text>("PlayerName", canvas).gameObject.AddComponent<UIAux>();
        MsgManager msg = canvas.AddComponent<MsgManager>();
        // The pop-up is created inactive, so the Msg text under it stays inactive in the
        // hierarchy, and its components are not awoken, until the pop-up is shown.
        msg.popUp = Go("Msg PopUp", canvas, false);
        msg.msg = Add<Text>("Msg", msg.popUp);

        CoinsPanels panels = canvas.AddComponent<CoinsPanels>();
        // Both coin pop-ups start hidden; the two buttons below show them with SetActive(true).
        panels.coinsPopUp = Go("Coins PopUp", canvas, false);
        panels.hardCoinsPopUp = Go("Hard Coins PopUp", canvas, false);
        // The lambda reads panels.coinsPopUp at click time, so it opens whatever object that field
        // holds then.
        NewButton("More Coins", canvas).onClick.AddListener(() => panels.coinsPopUp.SetActive(true));
        NewButton("More Hard Coins", canvas).onClick.AddListener(() => panels.hardCoinsPopUp.SetActive(true));

        MoreCoinsSetter more = panels.coinsPopUp.AddComponent<MoreCoinsSetter>();
        more.watchAmount = 500;
        more.changeAmount = 1000;
        more.changePrice = 10;
        more.watchAmountText = Add<Text>("Watch Amount", panels.coinsPopUp);
        // GetComponent<Image> finds the Image that NewButton put on the button's own object.
        more.watchButton = NewButton("Watch", panels.coinsPopUp).GetComponent<Image>();
        more.changeAmountText = Add<Text>("Change Amount", panels.coinsPopUp);
        more.changeButton = NewButton("Change", panels.coinsPopUp).GetComponent<Image>();
        // The button object itself has no Text, so the search moves on to its child and returns
        // the "Change Label" text that NewButton made.
        more.changeButtonText = more.changeButton.GetComponentInChildren<Text>();

        // The shop setter lives on the Shop button inside the hard-coin pop-up. Its amount, price
        // and icon labels are children of that button.
        ClassicItemShopSetter shop = NewButton("Shop", panels.hardCoinsPopUp).gameObject.AddComponent<ClassicItemShopSetter>();
        shop.amount = 10;
        shop.price = 100;
        shop.icon = Icon("Gold");
        shop.amountLab = Add<Text>("Shop Amount", shop.gameObject);
        shop.priceLab = Add<Text>("Shop Price", shop.gameObject);
        shop.iconImg = Add<Image>("Shop Icon", shop.gameObject);

        ItemArrowSetter garage = Add<ItemArrowSetter>("Garage", canvas);
        garage.gameObject.AddComponent<GoFound>().id = "garage";
        garage.items = new List<ItemInfo> { falcon, viper, thunder };
        garage.order = Add<Text>("Garage Order", garage.gameObject);
        garage.f1Name = Add<Text>("Garage Name", garage.gameObject);
        garage.arrowLeft = NewButton("Arrow Left", garage.gameObject);
        garage.arrowRight = NewButton("Arrow Right", garage.gameObject);
        // There are three toggles, as many as the garage's three items, and two card setters, as
        // many as the two cards Item gives each item.
        garage.balls = new List<Toggle> { Add<Toggle>("Ball 1", garage.gameObject), Add<Toggle>("Ball 2", garage.gameObject), Add<Toggle>("Ball 3", garage.gameObject) };
        garage.cardSetters = new List<CardSetter> { NewCard("Garage Card 1", garage.gameObject), NewCard("Garage Card 2", garage.gameObject) };
        // The ad pop-up hangs from the canvas, not from the garage, and starts hidden. The unlock
        // panel and everything in it start shown.
        garage.adPanel = Go("Ad PopUp", canvas, false);
        garage.unlockPanel = Go("Unlock Panel", garage.gameObject);
        garage.unlockInfo = Add<Text>("Unlock Info", garage.unlockPanel);
        garage.videoButton = NewButton("Unlock Video", garage.unlockPanel);
        garage.orVideo = Go("Or Video", garage.unlockPanel);
        garage.softBuyButton = NewButton("Unlock Coins", garage.unlockPanel);
        garage.orHardCoins = Go("Or Hard Coins", garage.unlockPanel);
        garage.hardBuyButton = NewButton("Unlock Hard Coins", garage.unlockPanel);

        // Only these two slots set the main flags, and they hold Falcon and Alex, the two items
        // that Item marks as selected.
        Slot("Slot Car", canvas, falcon).isMainA = true;
        Slot("Slot Driver", canvas, alex).isMainB = true;
        Slot("Slot Viper", canvas, viper);
        Slot("Slot Thunder", canvas, thunder);
        Slot("Slot Sam", canvas, sam);
        Slot("Slot Kim", canvas, kim);

        GameObject freeBox = Go("Free Box", canvas);
        // Each box has its own ClockManager on the same object as its setter, keyed "FreeReward"
        // here and "GloryReward" below.
        freeBox.AddComponent<ClockManager>().key = "FreeReward";
        FreeRewardSetter free = freeBox.AddComponent<FreeRewardSetter>();
        free.nextInSkin = Go("Free Next In", freeBox);
        free.openSkin = Go("Free Open", freeBox);
        // The countdown Text sits inside the next-in skin, so it is shown and hidden together with
        // that skin.
        free.time = Add<Text>("Free Time", free.nextInSkin);
        free.openButton = NewButton("Free Box Button", freeBox);

        GameObject gloryBox = Go("Glory Box", canvas);
        gloryBox.AddComponent<ClockManager>().key = "GloryReward";
        GloryRewardSetter glory = gloryBox.AddComponent<GloryRewardSetter>();
        // The glory box has a third skin, to-open, that the free box lacks.
        glory.toOpenSkin = Go("Glory To Open", gloryBox);
        glory.nextInSkin = Go("Glory Next In", gloryBox);
        glory.openSkin = Go("Glory Open", gloryBox);
        glory.amount = Add<Text>("Glory Points", gloryBox);
        glory.time = Add<Text>("Glory Time", glory.nextInSkin);
        glory.openButton = NewButton("Glory Box Button", gloryBox);

        LimitedReward limited = Add<LimitedReward>("Limited Offer", canvas);
        limited.pack = limitedPack;
        NewButton("Limited Offer Video", limited.gameObject).onClick.AddListener(limited.ShowVideoReward);

        FieldNamesSetter names = Add<FieldNamesSetter>("Names", canvas);
        names.popUp = Go("Names PopUp", canvas, false);
        names.nameInput = Add<InputField>("Name Input", names.popUp);
        names.teamInput = Add<InputField>("Team Input", names.popUp);
        names.button = NewButton("Names OK", names.popUp);
        // The profile save button sits on the canvas, outside the names pop-up, so it stays
        // visible while the pop-up is hidden.
        names.buttonPanel = NewButton("Profile Save", canvas);

        OnEnableShowVersion version = Add<OnEnableShowVersion>("Version Checker", canvas);
        version.versionNotes = Go("Version Notes", canvas, false);
        version.versionTitle = Add<Text>("Version Title", version.versionNotes);

        NewButton("Privacy Policy", canvas).gameObject.AddComponent<GoToURL>().url = "https://example.com/privacy";

        ControlSelection controls = Add<ControlSelection>("Controls", canvas);
        controls.blue = Icon("Blue");
        controls.red = Icon("Red");
        controls.tilt = Go("Tilt Preview", controls.gameObject);
        controls.touch = Go("Touch Preview", controls.gameObject);
        controls.normal = Go("Normal Preview", controls.gameObject);
        // The three buttons are kept in locals so each can be wired to its method and then handed,
        // as its GameObject, to the matching btn field.
        Button tilt = NewButton("Tilt", controls.gameObject), touch = NewButton("Touch", controls.gameObject), normal = NewButton("Normal", controls.gameObject);
        tilt.onClick.AddListener(controls.Tilt);
        touch.onClick.AddListener(controls.Touch);
        normal.onClick.AddListener(controls.Normal);
        controls.tiltBtn = tilt.gameObject;
        controls.touchBtn = touch.gameObject;
        controls.normalBtn = normal.gameObject;
    }

    private static void Race()
    {
        // The player car is a root object tagged Player, with children tagged Body and
        // SteeringHand. Go sets each tag before the object is activated.
        GameObject car = Go("Player Car", null, true, "Player");
        car.AddComponent<Car_Controller>();
        car.AddComponent<AuxAutoAcceleration>();
        Go("Body", car, true, "Body");
        Go("Steering Hand", car, true, "SteeringHand");
        GameObject camera = Go("Main Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<PlayerCamera>();
        RaceManager race = Go("Race Manager").AddComponent<RaceManager>();

        GameObject track = Go("Track");
        // Only the second stage turns mirrorMode on; the mirror setter below holds both the normal
        // and the mirror containers.
        track.AddComponent<StageManager>().stagesSetup = new List<StageManager.Stage>
        {
            new StageManager.Stage { stageName = "Desert" },
            new StageManager.Stage { stageName = "Desert Mirror", mirrorMode = true }
        };
        MirrorSetter mirror = track.AddComponent<MirrorSetter>();
        // The chained assignment gives the mirror setter and the race manager the very same Path
        // and Spawn Points transforms. The mirror copies start inactive, while the originals start
        // active.
        mirror.pathContainer = race.pathContainer = Go("Path", track).transform;
        mirror.spawnContainer = race.spawnpointContainer = Go("Spawn Points", track).transform;
        mirror.pathMirrorContainer = Go("Path Mirror", track, false).transform;
        mirror.spawnMirrorContainer = Go("Spawn Points Mirror", track, false).transform;
        mirror.lineasSalidaContainer = Go("Start Lines", track);
        mirror.lineasSalidaMirrorContainer = Go("Start Lines Mirror", track, false);

        // A null parent makes Weather a root object.
        WeatherManager weather = Add<WeatherManager>("Weather", null);
        weather.weatherFxProbability = 45;
        weather.weatherFx = new List<ParticleSystem>();
        weather.skyboxes = new List<Material>();
        weather.ambientColor = new List<Color> { new Color(0.4f, 0.4f, 0.5f), new Color(0.8f, 0.8f, 0.9f), Color.white };
        // Each name adds one particle system and one skybox. All three lists end with three
        // entries, so index 0 holds Rain's effect, Rain's sky and the first ambient color.
        foreach (string fx in new[] { "Rain", "Snow", "Clear" })
        {
            weather.weatherFx.Add(Add<ParticleSystem>(fx, weather.gameObject));
            // The newest effect is switched off at once, so every weather effect object starts
            // inactive.
            weather.weatherFx[weather.weatherFx.Count - 1].gameObject.SetActive(false);
            // The material is named after its effect, as in "Rain Sky".
            weather.skyboxes.Add(new Material(Shader.Find("Skybox/6 Sided")) { name = fx + " Sky" });
        }

        TreesAsigner trees = Add<TreesAsigner>("Trees", null);
        // There are three tree MeshFilters, each on its own child of Trees, and four named meshes.
        trees.trees = new[] { Add<MeshFilter>("Tree 1", trees.gameObject), Add<MeshFilter>("Tree 2", trees.gameObject), Add<MeshFilter>("Tree 3", trees.gameObject) };
        trees.treesMesh = new[] { new Mesh { name = "Pine" }, new Mesh { name = "Oak" }, new Mesh { name = "Palm" }, new Mesh { name = "Birch" } };

        GameObject canvas = Go("Race Canvas");
        Add<Text>("Circuit Label", Go("CircuitName", canvas)).gameObject.AddComponent<UIAux>();
        // The race panel reuses ControlSelection but sets only the three preview objects, here the
        // control layouts; blue, red and the btn fields stay unset.
        ControlSelection panel = Add<ControlSelection>("Race Panel", canvas);
        panel.tilt = Go("Tilt Controls", panel.gameObject);
        panel.touch = Go("Touch Controls", panel.gameObject);
        panel.normal = Go("Joystick Controls", panel.gameObject);
        CheckControlPopUp controlPopUp = Add<CheckControlPopUp>("Control PopUp", canvas);
        NewButton("Control PopUp Close", controlPopUp.gameObject).onClick.AddListener(controlPopUp.Close);
        NewButton("Camera Button", canvas).gameObject.AddComponent<ChangeCamera>();
        Add<Slider>("Sensitivity", canvas).gameObject.AddComponent<SensitivityController>();

        GameObject managers = Go("Race Managers");
        // There are four reward rows. Only the first gives hard coins and a pack, and the last
        // leaves gloryPoints unset and has a rank of -5.
        managers.AddComponent<RewardManager>().rewards = new List<RewardManager.RewardData>
        {
            new RewardManager.RewardData { gloryPoints = 3, px = 100, rank = 12, coins = 500, hardCoins = 5, pack = racePack },
            new RewardManager.RewardData { gloryPoints = 2, px = 60, rank = 8, coins = 300 },
            new RewardManager.RewardData { gloryPoints = 1, px = 30, rank = 4, coins = 150 },
            new RewardManager.RewardData { px = 10, rank = -5, coins = 50 }
        };
        managers.AddComponent<GameServicesManager>();
        managers.AddComponent<ContentSetter>();

        EndPanelSetter end = Add<EndPanelSetter>("End Panel", canvas);
        // The local popUp and end.popUp are the same hidden object, and every result part below is
        // made inside it.
        GameObject popUp = end.popUp = Go("End PopUp", end.gameObject, false);
        end.result = Add<Text>("Result", popUp);
        end.posText = Add<Text>("Position", popUp);
        end.posOrdinal = Add<Text>("Ordinal", popUp);
        end.stars = new List<Toggle> { Add<Toggle>("Star 1", popUp), Add<Toggle>("Star 2", popUp), Add<Toggle>("Star 3", popUp) };
        // Each inner assignment stores the resource container on end and passes it on as the
        // parent of that resource's Text.
        end.pxText = Add<Text>("Px", end.resourcePx = Go("Resource Px", popUp));
        end.rankText = Add<Text>("Rank", end.resourceRank = Go("Resource Rank", popUp));
        end.coinsText = Add<Text>("Coins Won", end.resourceCoins = Go("Resource Coins", popUp));
        end.hardCoinsText = Add<Text>("Hard Coins Won", end.resourceHardCoins = Go("Resource Hard Coins", popUp));
        end.packText = Add<Text>("Pack", end.resourcePack = Go("Resource Pack", popUp));
        end.packIcon = Add<Image>("Pack Icon", end.resourcePack);
        end.button = NewButton("Continue", popUp);
    }

    /// <summary>
    /// Makes a named, tagged object under parent, or at the root when parent is null, and sets its
    /// active state last. Inside Host.Build that last step starts no Awake or OnEnable; those wait
    /// until Build ends.
    /// </summary>
    private static GameObject Go(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Each component gets a fresh child object named name, so one parent can hold many components
    /// of the same type.
    /// </summary>
    private static T Add<T>(string name, GameObject parent) where T : Component, new()
    {
        return Go(name, parent).AddComponent<T>();
    }

    /// <summary>
    /// Button and Image share one object, and the label Text is a child named name plus " Label".
    /// Callers rely on that layout when they call GetComponent&lt;Image&gt; or
    /// GetComponentInChildren&lt;Text&gt; on a button.
    /// </summary>
    private static Button NewButton(string name, GameObject parent)
    {
        Button button = Add<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        Add<Text>(name + " Label", button.gameObject);
        return button;
    }

    private static CardSetter NewCard(string name, GameObject parent)
    {
        CardSetter card = Add<CardSetter>(name, parent);
        card.level = Add<Text>(name + " Level", card.gameObject);
        card.icon = Add<Image>(name + " Icon", card.gameObject);
        card.cardName = Add<Text>(name + " Name", card.gameObject);
        // The bar Image sits one level deeper, inside its own Bar Frame object.
        card.bar = Add<Image>(name + " Bar", Go(name + " Bar Frame", card.gameObject));
        card.amount = Add<Text>(name + " Amount", card.gameObject);
        card.upgradeButton = NewButton(name + " Upgrade", card.gameObject);
        // The button object itself holds no Text, so this returns the upgrade button's label
        // child.
        card.upgradeCost = card.upgradeButton.GetComponentInChildren<Text>();
        return card;
    }

    private static ItemSetter Slot(string name, GameObject parent, ItemInfo item)
    {
        ItemSetter slot = Add<ItemSetter>(name, parent);
        slot.item = item;
        // The icon Image sits on the slot's own object, not on a child, and cardSetters starts as
        // an empty list rather than null.
        slot.icon = slot.gameObject.AddComponent<Image>();
        slot.button = NewButton(name + " Button", slot.gameObject);
        slot.buttonText = slot.button.GetComponentInChildren<Text>();
        slot.cardSetters = new List<CardSetter>();
        return slot;
    }

    private static CardInfo Card(string name)
    {
        CardInfo card = ScriptableObject.CreateInstance<CardInfo>();
        // The same name goes to both the Object name and cardName.
        card.name = card.cardName = name;
        card.icon = Icon(name);
        // Each card gets its own lists: required amounts 5, 10 and 20, with prices 100, 250 and
        // 500 at the matching positions.
        card.requiredAmounts = new List<int> { 5, 10, 20 };
        card.requiredPrices = new List<int> { 100, 250, 500 };
        return card;
    }

    private static Sprite Icon(string name)
    {
        // Every icon is the same white texture cut to a 4 by 4 rect with a centered pivot, so only
        // the name tells icons apart.
        Sprite sprite = Sprite.Create(Texture2D.whiteTexture, new Rect(0, 0, 4, 4), new Vector2(0.5f, 0.5f));
        sprite.name = name;
        return sprite;
    }

    private static ItemInfo Item(string id, string name, ItemInfo.itemTypes type, CardInfo card1, CardInfo card2, int coins, int hardCoins, bool owned, params ItemInfo.unlockModes[] unlockBy)
    {
        ItemInfo item = ScriptableObject.CreateInstance<ItemInfo>();
        item.name = item.itemName = name;
        item.id = id;
        item.icon = Icon(name);
        item.itemType = type;
        item.cards = new List<CardInfo> { card1, card2 };
        item.priceInCoins = coins;
        item.priceInHardCoins = hardCoins;
        // When no mode is passed, params gives an empty array, so unlockBy becomes an empty list,
        // never null.
        item.unlockBy = new List<ItemInfo.unlockModes>(unlockBy);
        item.unlockedR = owned;
        // An item is selected only when it is owned and its id ends in "1". So car1 and driver1
        // give true, driver2 gives false even though owned, and any unowned item gives false.
        item.selectedR = owned && id.EndsWith("1");
        return item;
    }

    private static BoosterPackInfo Pack(string name, int coins, int hardCoins, CardInfo card, int cards)
    {
        BoosterPackInfo pack = ScriptableObject.CreateInstance<BoosterPackInfo>();
        pack.name = pack.packName = name;
        pack.icon = Icon(name);
        // content and its cards list are not created here; they must already exist on a new
        // BoosterPackInfo, or these lines throw.
        pack.content.coins = coins;
        pack.content.hardCoins = hardCoins;
        // Each pack holds exactly one card entry.
        pack.content.cards.Add(new BoosterPackInfo.CardSetup { card = card, amount = cards });
        return pack;
    }
}
