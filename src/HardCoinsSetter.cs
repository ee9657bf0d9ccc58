/*
 * Mirrors GuiManager.hardCoins into the Text on the same object, drawing it on enable and again on
 * each OnChangeHardCoins event while enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class HardCoinsSetter : MonoBehaviour
{
    Text myText;

    void Awake()
    {
        myText = GetComponent<Text>();
    }

    private void OnEnable()
    {
        SetValue();
        GuiManager.OnChangeHardCoins += SetValue;
    }

    private void OnDisable()
    {
        GuiManager.OnChangeHardCoins -= SetValue;
    }

    private void SetValue()
    {
        myText.text = GuiManager.hardCoins.ToString();
    }
}
