/*
 * Exposes two static delegates that other code invokes to open the coins or hard-coins pop-up,
 * with handlers attached only while enabled.
 */
using UnityEngine;
using RGSK;
using UnityEngine.UI;

public class CoinsPanels : MonoBehaviour
{
    public GameObject coinsPopUp;
    public GameObject hardCoinsPopUp;

    public delegate void DelegatorHandler();
    /// <summary>
    /// When no handler is attached, the delegate is null, so callers need a null check before
    /// invoking it.
    /// </summary>
    public static DelegatorHandler ShowCoins;
    public static DelegatorHandler ShowHardCoins;

    void OnEnable()
    {
        ShowCoins += CoinsPanel;
        ShowHardCoins += HardCoinsPanel;
      
    }

    void OnDisable()
    {
        ShowCoins -= CoinsPanel;
        ShowHardCoins -= HardCoinsPanel;
    }

    void CoinsPanel()
    {
        coinsPopUp.SetActive(true);
    }

    void HardCoinsPanel()
    {
        hardCoinsPopUp.SetActive(true);
    }
}
