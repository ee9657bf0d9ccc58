/*
 * Mirrors GuiManager.coins into the Text on the same object, drawing it on enable and again on
 * each OnChangeCoins event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class CoinsSetter : MonoBehaviour
{
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        SetValue();
        GuiManager.OnChangeCoins += SetValue;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeCoins -= SetValue;
    }

    private void SetValue()
    {
        myText.text = GuiManager.coins.ToString();
    }
}
