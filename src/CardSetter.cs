/*
 * Displays one card's icon, name, level, progress toward its next upgrade and upgrade price, and
 * lets the player upgrade it. OnEnable draws the card and subscribes SetSkin to the card's level
 * and amount events, and OnDisable removes them. The card must therefore be swapped while the
 * object is disabled, so that the subscriptions move with it. The upgrade button calls the card's
 * Upgrade, and any level or amount event that follows redraws the UI.
 */
using UnityEngine;
using UnityEngine.UI;

public class CardSetter : MonoBehaviour
{
    [Header("Setup")]
    public CardInfo card;

    [Header("General UI References")]
    public Text level;
    public Image icon;
    public Text cardName;
    public Image bar;
    public Text amount;

    [Header("Upgrade UI References")]
    public Button upgradeButton;
    public Text upgradeCost;

    [Header("Open Pack UI References")]
    public Text amountOfCards; 

    void Start()
    {
        if (upgradeButton != null)
        {
            upgradeButton.onClick.AddListener(UpgradeCard);
        }
    }

    private void OnEnable()
    {
        SetSkin();
        Suscribe();
    }

    private void OnDisable()
    {
        Unsuscribe();
    }

    private void Suscribe()
    {
        // Without a card, nothing is subscribed and the UI is left as it is.
        if (card == null)
        {
            return;
        }

        card.OnChangeLevel += SetSkin;
        card.OnChangeAmount += SetSkin;
    }

    private void Unsuscribe()
    {
        if (card == null)
        {
            return;
        }

        card.OnChangeLevel -= SetSkin;
        card.OnChangeAmount -= SetSkin;
    }

    private void SetSkin()
    {
        if (card == null)
        {
            return;
        }

        icon.sprite = card.icon;
        cardName.text = card.cardName;
        // The float cast keeps the ratio fractional: 3 cards out of 10 required fill 0.3 of the
        // bar.
        bar.fillAmount = (float)card.amount / card.GetRequiredAmount();
        amount.text = card.amount + "/" + card.GetRequiredAmount();
        // Here amountOfCards serves only as a marker of the open-pack layout; its text is never
        // written.
        bar.transform.parent.gameObject.SetActive(!card.CanUpgrade() || amountOfCards != null); // if it can be upgraded don't show unless it's part of open pack UI
        level.text = card.level.ToString();

        if (upgradeButton != null)
        {
            upgradeButton.gameObject.SetActive(card.CanUpgrade());
        }

        if (upgradeCost != null)
        {
            upgradeCost.text = card.GetRequiredPrice().ToString();
        }
    }

    //Main Menu
    private void UpgradeCard()
    {
        card.Upgrade();
    }
}
