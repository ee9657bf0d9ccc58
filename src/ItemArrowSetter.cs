/*
 * Arrow carousel that shows one item of a list at a time, together with its cards. Setting
 * currentItem wraps the index and raises OnChangeItem, which redraws through SetSkin; coin changes
 * also redraw, so the buy buttons reflect affordability. An unlocked item is selected as soon as
 * it is shown. A locked one gets an unlock panel built from its unlock modes: rewarded video,
 * coins or hard coins. All three unlock paths mark the item unlocked, select it and reveal its
 * cards.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class ItemArrowSetter : MonoBehaviour
{
    [Header("Setup")]
    public List<ItemInfo> items;
    /// <summary>
    /// Backing index for currentItem, written only through its wrapping setter.
    /// </summary>
    private int currentItemR;

    [Header("UI References")]
    public Text order;
    public Text f1Name;
    public Text unlockInfo;
    public Button videoButton;
    public GameObject orVideo;
    public Button softBuyButton;
    public GameObject orHardCoins;
    public Button hardBuyButton;
    public GameObject unlockPanel;
    public Button arrowLeft;
    public Button arrowRight;
    public List<CardSetter> cardSetters;
    public GameObject adPanel;
    public List<Toggle> balls;

    /// <summary>
    /// Set when this component requested the rewarded ad, so the shared Adman.OnGetReward event
    /// unlocks an item only for ads started here.
    /// </summary>
    private bool active;

    //To switch cars and drivers
    public int currentItem
    {
        get
        {
            return currentItemR;
        }
        set
        {
            // Wraps one step past either end: with 3 items, -1 becomes 2 and 3 becomes 0; any
            // larger value also becomes 0.
            if (value < 0)
            {
                currentItemR = items.Count - 1;
            }
            else if (value >= items.Count)
            {
                currentItemR = 0;
            }
            else
            {
                currentItemR = value;
            }

            // Raised on every assignment, even when the index does not change, so each assignment
            // redraws.
            NotifyChangeItem();
        }
    }


    public event EventHandler OnChangeItem;
    public delegate void EventHandler();
    public void NotifyChangeItem()
    {
        if (OnChangeItem != null)
        {
            OnChangeItem();
        }
    }

    private void OnEnable()
    {
        // Subscribed before Start runs, so the first assignment in SetInitCurrentItem already
        // draws the skin.
        OnChangeItem += SetSkin;
        GuiManager.OnChangeCoins += SetSkin;
        GuiManager.OnChangeHardCoins += SetSkin;
        Adman.OnGetReward += OnUnlock;
    }

    private void OnDisable()
    {
        OnChangeItem -= SetSkin;
        GuiManager.OnChangeCoins -= SetSkin;
        GuiManager.OnChangeHardCoins -= SetSkin;
        Adman.OnGetReward -= OnUnlock;
    }

    void Start()
    {
        SetInitCurrentItem();
        videoButton.onClick.AddListener(Unlock);
        softBuyButton.onClick.AddListener(SoftBuy);
        hardBuyButton.onClick.AddListener(HardBuy);
        arrowLeft.onClick.AddListener(Left);
        arrowRight.onClick.AddListener(Right);
    }

    private void SetInitCurrentItem()
    {
        ItemInfo item = GetSelected();
        // If no item is selected, or the selected one is not in this list, IndexOf returns -1 and
        // the setter wraps to the last item.
        currentItem = items.IndexOf(item);
    }

    private void SetSkin()
    {
        // Viewing the second item triggers the one-time ad panel.
        if (currentItem == 1)
        {
            CustomPopup();
        }

        order.text = (currentItem + 1) + "/" + items.Count;
        f1Name.text = items[currentItem].itemName;

        //balls selector
        for (int i = 0; i < balls.Count; i++)
        {
            // Toggle i is on only for the current index.
            balls[i].isOn = i == currentItem;
        }

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            // Disabling before reassigning makes each CardSetter unsubscribe from its old card and
            // subscribe to the new one when re-enabled. The item must have at least as many cards
            // as there are setters.
            cardSetters[i].gameObject.SetActive(false);
            cardSetters[i].card = items[currentItem].cards[i];
        }

        if(items[currentItem].unlocked)
        {
            unlockPanel.SetActive(false);

            //cards
            for (int i = 0; i < cardSetters.Count; i++)
            {
                cardSetters[i].gameObject.SetActive(true);
            }

            // Showing an unlocked item selects it, so browsing with the arrows changes the
            // selection.
            items[currentItem].SelectItem();
        }
        else
        {
            //unlock buttons
            softBuyButton.GetComponentInChildren<Text>().text = items[currentItem].priceInCoins.ToString();
            hardBuyButton.GetComponentInChildren<Text>().text = items[currentItem].priceInHardCoins.ToString();
            // All unlock controls are hidden first, so only the modes listed in unlockBy reappear.
            videoButton.gameObject.SetActive(false);
            orVideo.gameObject.SetActive(false);
            softBuyButton.gameObject.SetActive(false);
            orHardCoins.gameObject.SetActive(false);
            hardBuyButton.gameObject.SetActive(false);

            //show buttons unlock
            for (int i = 0; i < items[currentItem].unlockBy.Count; i++)
            {
                switch (items[currentItem].unlockBy[i])
                {
                    case ItemInfo.unlockModes.video:
                        videoButton.gameObject.SetActive(true);
                        break;

                    case ItemInfo.unlockModes.softCoins:
                        softBuyButton.gameObject.SetActive(true);
                        // The sprite shows affordability: with 100 coins and a price of 150 it
                        // loads ButtonBad.
                        softBuyButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (GuiManager.coins < items[currentItem].priceInCoins ? "ButtonBad" : "ButtonGood"));
                        break;

                    case ItemInfo.unlockModes.hardCoins:
                        hardBuyButton.gameObject.SetActive(true);
                        hardBuyButton.GetComponent<Image>().sprite = Resources.Load<Sprite>("UIReferences/" + (GuiManager.hardCoins < items[currentItem].priceInHardCoins ? "ButtonBad" : "ButtonGood"));
                        break;
                }
            }

            // The first separator sits between video and coins; the second sits before hard coins
            // whenever another option precedes it.
            orVideo.gameObject.SetActive(videoButton.gameObject.activeSelf && softBuyButton.gameObject.activeSelf);
            orHardCoins.gameObject.SetActive(hardBuyButton.gameObject.activeSelf && (videoButton.gameObject.activeSelf || softBuyButton.gameObject.activeSelf));

            //unlock info text
            unlockInfo.text = "Unlock this car ";
            // Builds the hint from the visible buttons, in the same order as the separators.
            if (videoButton.gameObject.activeSelf) { unlockInfo.text += "watching a video"; }
            if (videoButton.gameObject.activeSelf && softBuyButton.gameObject.activeSelf) { unlockInfo.text += " or "; }
            if (softBuyButton.gameObject.activeSelf) { unlockInfo.text += "spending " + " coins"; }
            if (hardBuyButton.gameObject.activeSelf) { if (videoButton.gameObject.activeSelf || softBuyButton.gameObject.activeSelf) { unlockInfo.text += " or "; } }
            if (hardBuyButton.gameObject.activeSelf) { unlockInfo.text += softBuyButton.gameObject.activeSelf ? "gold" : "spending " + " gold"; }

            unlockPanel.SetActive(true);
        }
    }

    private void Left()
    {
        currentItem--;
    }

    private void Right()
    {
        currentItem++;
    }

    private void Unlock()
    {
        // If no ad is ready, no flag is set and nothing happens.
        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        active = true;
        Adman.instance.ShowRewardedAd();
    }

    /// <summary>
    /// Ignores rewards from ads that other components requested. The flag is cleared before
    /// unlocking, so a repeated event does nothing.
    /// </summary>
    private void OnUnlock()
    {
        if(active == false)
        {
            return;
        }
        active = false;
        items[currentItem].unlocked = true;
        items[currentItem].SelectItem();
        unlockPanel.SetActive(false);

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            cardSetters[i].gameObject.SetActive(true);
        }

        AnalyticsManager.instance.SendEvent("BoughtCar", "Video", string.Empty, -1);
    }

    private void SoftBuy()
    {
        // Too few coins calls CoinsPanels.ShowCoins instead of buying.
        if (GuiManager.coins < items[currentItem].priceInCoins)
        {
            CoinsPanels.ShowCoins();

            return;
        }

        // Deducts the price, then repeats the unlock steps used in OnUnlock.
        GuiManager.coins -= items[currentItem].priceInCoins;
        items[currentItem].unlocked = true;
        items[currentItem].SelectItem();
        unlockPanel.SetActive(false);

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            cardSetters[i].gameObject.SetActive(true);
        }

        AnalyticsManager.instance.SendEvent("BoughtCar", "Coins", string.Empty, -1);
    }

    private void HardBuy()
    {
        // Works like SoftBuy but is paid in hard coins, and calls ShowHardCoins when the balance
        // is short.
        if (GuiManager.hardCoins < items[currentItem].priceInHardCoins)
        {
            CoinsPanels.ShowHardCoins();

            return;
        }

        GuiManager.hardCoins -= items[currentItem].priceInHardCoins;
        items[currentItem].unlocked = true;
        items[currentItem].SelectItem();
        unlockPanel.SetActive(false);

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            cardSetters[i].gameObject.SetActive(true);
        }

        AnalyticsManager.instance.SendEvent("BoughtCar", "HardCoins", string.Empty, -1);
    }

    /// <summary>
    /// Returns the first item flagged as selected in GuiManager.items, or null if there is none.
    /// </summary>
    public static ItemInfo GetSelected()
    {
        ItemInfo selected = null;

        foreach (ItemInfo item in GuiManager.items)
        {
            if(item.selected)
            {
                selected = item;
                break;
            }
        }

        return selected;
    }

    private void CustomPopup()
    {
        // The stored flag is written after the first display, so the ad panel appears only once
        // while that flag persists.
        bool adPanelShowed = SerializationManager.ReadFileBool("AdPanel", false);

        if (adPanelShowed == false)
        {
            adPanel.SetActive(true);
            SerializationManager.SaveFile("AdPanel", true);
        }
    }
}
