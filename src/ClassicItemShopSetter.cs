/*
 * Shop button that trades coins for hard coins. SetSkin fills the labels and turns the price red
 * while GuiManager.coins is below it, and it refreshes on each OnChangeCoins event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

public class ClassicItemShopSetter : MonoBehaviour
{

    [Header("Item Setup")]
    public int amount;
    public int price;
    public Sprite icon;

    [Header("UI References")]
    public Text amountLab;
    public Text priceLab;
    public Image iconImg;

    // Use this for initialization
    void Start()
    {

        GetComponent<Button>().onClick.AddListener(BuyAction);
        
    }

    void OnEnable()
    {
        SetSkin();
        GuiManager.OnChangeCoins += SetSkin;

    }

    void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetSkin;
    }

    void SetSkin()
    {
        amountLab.text = "+" + amount;
        priceLab.text = price.ToString();
        priceLab.color = GuiManager.coins < price ? Color.red : Color.white;
        iconImg.sprite = icon;
    }

    /// <summary>
    /// With 100 coins, a price of 150 does nothing; a price of 80 leaves 20 coins and adds amount
    /// to the hard coins.
    /// </summary>
    void BuyAction()
    {
        if (GuiManager.coins < price)
            return; //Not enough coins
        GuiManager.coins -= price;
        GuiManager.hardCoins += amount;
    }
}
