/*
 * Keeps the player's coins, hard coins and trophies in PlayerPrefs behind static properties, so
 * any code can change them without an instance. Coin and hard coin writes raise their change
 * events, while rank writes raise none. EndGame announces a finished race with the player's
 * position. Awake publishes the inspector's item list as the static items, which
 * ItemInfo.SelectItem walks.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuiManager : MonoBehaviour
{
    #region EVENT HANDLER

    public static event EventHandler OnChangeCoins;
    public static event EventHandler OnChangeHardCoins;
    public delegate void EventHandler();

    public static event EventHandlerInt OnEndGame;
    public delegate void EventHandlerInt(int position);

    public static void CastChangeCoins()
    {
        if (OnChangeCoins != null)
        {
            OnChangeCoins();
        }
    }

    public static void CastChangeHardCoins()
    {
        if (OnChangeHardCoins != null)
        {
            OnChangeHardCoins();
        }
    }

    // The race calls it when the player crosses the finish line.
    public static void EndGame(int position)
    {
        if (OnEndGame != null)
        {
            OnEndGame(position);
        }
    }

    #endregion

    [Header("Setup")]
    public List<ItemInfo> gameItems;

    public static List<ItemInfo> items;

    public static int coins
    {
        get => PlayerPrefs.GetInt("Coins", 0);
        // Any value is stored, negatives included; CardInfo.Upgrade checks the balance before it
        // subtracts. A += or -= on this property writes once and so raises OnChangeCoins once.
        set
        {
            PlayerPrefs.SetInt("Coins", value);
            CastChangeCoins();
        }
    }

    public static int hardCoins
    {
        get => PlayerPrefs.GetInt("HardCoins", 0);
        set
        {
            PlayerPrefs.SetInt("HardCoins", value);
            CastChangeHardCoins();
        }
    }

    // Trophies
    public static int rank
    {
        get => PlayerPrefs.GetInt("Rank", 0);
        set => PlayerPrefs.SetInt("Rank", value);
    }

    private void Awake()
    {
        items = gameItems;
    }
}
