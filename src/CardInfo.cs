/*
 * Keeps a card's amount and level in PlayerPrefs under keys built from cardName, and each write
 * raises OnChangeAmount or OnChangeLevel. Upgrading spends the coins and cards required at the
 * current level and raises the level by one. Cards that share a cardName share their saved values.
 */
using System.Collections.Generic;
using UnityEngine;

public class CardInfo : ScriptableObject
{
    #region EVENT HANDLER

    public event EventHandler OnChangeAmount;
    public event EventHandler OnChangeLevel;
    public delegate void EventHandler();

    private void CastChangeAmount()
    {
        if (OnChangeAmount != null)
        {
            OnChangeAmount();
        }
    }

    private void CastChangeLevel()
    {
        if (OnChangeLevel != null)
        {
            OnChangeLevel();
        }
    }

    #endregion

    public Sprite icon;
    public string cardName;

    [Header("Per level, from level 1 (the last one serves the levels after it)")]
    public List<int> requiredAmounts;
    public List<int> requiredPrices;

    public int amount
    {
        get => PlayerPrefs.GetInt("Card_" + cardName + "_amount", 0);
        set
        {
            PlayerPrefs.SetInt("Card_" + cardName + "_amount", value);
            CastChangeAmount();
        }
    }

    public int level
    {
        get => PlayerPrefs.GetInt("Card_" + cardName + "_level", 1);
        set
        {
            PlayerPrefs.SetInt("Card_" + cardName + "_level", value);
            CastChangeLevel();
        }
    }

    public int GetRequiredAmount()
    {
        // Levels past the list reuse its last entry. With requiredAmounts [2, 4, 10], level 1
        // gives index 0 (2), and level 5 gives Min(5, 3) - 1 = 2 (10). An empty list gives index
        // -1 and throws.
        return requiredAmounts[System.Math.Min(level, requiredAmounts.Count) - 1];
    }

    public int GetRequiredPrice()
    {
        return requiredPrices[System.Math.Min(level, requiredPrices.Count) - 1];
    }

    public bool CanUpgrade()
    {
        return amount >= GetRequiredAmount();
    }

    public void Upgrade()
    {
        // Both the card count and the coin price are checked before anything is spent, so a
        // refused upgrade changes nothing.
        if (!CanUpgrade() || GuiManager.coins < GetRequiredPrice())
        {
            return;
        }

        GuiManager.coins -= GetRequiredPrice();
        amount -= GetRequiredAmount();
        level++;
    }
}
