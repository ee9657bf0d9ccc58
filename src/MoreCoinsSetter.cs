/*
 * Coin offer panel with two options: watch a rewarded ad for watchAmount coins, or trade
 * changePrice hard coins for changeAmount coins. SetSkin redraws the amounts and the good or bad
 * button sprites on enable and on each coin change. The active flag ties the shared ad reward
 * event to ads requested here.
 */
using UnityEngine;
using UnityEngine.UI;

public class MoreCoinsSetter : MonoBehaviour
{
    [Header("Watch Setup")]
    public int watchAmount;

    [Header("Change Setup")]
    public int changeAmount;
    public int changePrice;

    [Header("UI References")]
    public Text watchAmountText;
    public Image watchButton;
    public Text changeAmountText;
    public Image changeButton;
    public Text changeButtonText;

    private bool active;

    void Start()
    {
        watchButton.GetComponent<Button>().onClick.AddListener(WatchButton);
        changeButton.GetComponent<Button>().onClick.AddListener(ChangeButton);
    }

    private void OnEnable()
    {
        SetSkin();
        GuiManager.OnChangeCoins += SetSkin;
        Adman.OnGetReward += GetReward;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetSkin;
        Adman.OnGetReward -= GetReward;
    }

    private void SetSkin()
    {
        watchAmountText.text = watchAmount.ToString();
        // ButtonGood when an ad is ready and ButtonBad otherwise; readiness is checked only when
        // the skin is redrawn.
        watchButton.sprite = Resources.Load<Sprite>("UIReferences/" + (Adman.instance.CheckRewardedAdIsReady() ? "ButtonGood" : "ButtonBad"));
        changeAmountText.text = changeAmount.ToString();
        // An exact balance counts as affordable: 10 hard coins against a price of 10 gives
        // ButtonGood.
        changeButton.sprite = Resources.Load<Sprite>("UIReferences/" + (GuiManager.hardCoins >= changePrice ? "ButtonGood" : "ButtonBad"));
        changeButtonText.text = changePrice.ToString();
    }

    private void WatchButton()
    {
        // The analytics event is sent before the readiness check, so it is logged even when no ad
        // plays.
        AnalyticsManager.instance.SendEvent("VideoReward", "Coins", string.Empty, -1);

        if (!Adman.instance.CheckRewardedAdIsReady())
        {
            return;
        }

        active = true;
        Adman.instance.ShowRewardedAd();
    }

    private void GetReward()
    {
        if (active == false)
        {
            return;
        }
        active = false;

        GuiManager.coins += watchAmount;
        MsgManager.SendMsg("Congratulations, you have obtained " + watchAmount + " COINS.");
    }

    private void ChangeButton()
    {
        // With too few hard coins the method returns silently, with no message and no panel.
        if(GuiManager.hardCoins < changePrice)
        {
            return;
        }

        GuiManager.hardCoins -= changePrice;
        GuiManager.coins += changeAmount;
        MsgManager.SendMsg("Congratulations, you have obtained " + changeAmount + " COINS.");
    }
}
