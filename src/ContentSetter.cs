/*
 * Applies an opened booster pack's contents: on each OnOpenBoosterPack event it adds the coins and
 * hard coins to the GuiManager totals and each entry's amount to its card.
 */
using UnityEngine;
using UnityEngine.UI;

public class ContentSetter : MonoBehaviour
{
    private void OnEnable()
    {
        BoosterPackInfo.OnOpenBoosterPack += SetContent;
    }

    private void OnDisable()
    {
        BoosterPackInfo.OnOpenBoosterPack -= SetContent;
    }

    private void SetContent(BoosterPackInfo.ContentInfo content)
    {
        //money
        GuiManager.coins += content.coins;
        GuiManager.hardCoins += content.hardCoins;

        //cards
        foreach (BoosterPackInfo.CardSetup card in content.cards)
        {
            card.card.amount += card.amount;
        }
    }
}
