/*
 * Describes a bike or driver whose unlocked and selected flags are saved in PlayerPrefs under keys
 * built from id. Until first saved, the flags fall back to the inspector's unlockedR and
 * selectedR. Selecting an item clears the flag on every item of the same type, sets its own and
 * raises OnSelectItem with its id.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemInfo : ScriptableObject
{
    #region EVENT HANDLER

    public static event EventHandlerString OnSelectItem;
    public delegate void EventHandlerString(string id);

    public static void CastSelectItem(string id)
    {
        if (OnSelectItem != null)
        {
            OnSelectItem(id);
        }
    }

    #endregion

    public enum itemTypes { BIKE, DRIVER };
    public enum unlockModes { video, softCoins, hardCoins };

    public string id;
    public string itemName;
    public Sprite icon;
    public itemTypes itemType;
    public List<CardInfo> cards;

    [Header("Unlock")]
    public int priceInCoins;
    public int priceInHardCoins;
    public List<unlockModes> unlockBy;

    [Header("First values")]
    public bool unlockedR;
    public bool selectedR;

    public bool unlocked
    {
        get => PlayerPrefs.GetInt(id + "_unlocked", unlockedR ? 1 : 0) == 1;
        set => PlayerPrefs.SetInt(id + "_unlocked", value ? 1 : 0);
    }

    public bool selected
    {
        get => PlayerPrefs.GetInt(id + "_selected", selectedR ? 1 : 0) == 1;
        set => PlayerPrefs.SetInt(id + "_selected", value ? 1 : 0);
    }

    public void SelectItem()
    {
        // GuiManager.items is set in GuiManager's Awake; before that it is null and this loop
        // throws.
        foreach (ItemInfo item in GuiManager.items)
        {
            if (item.itemType == itemType)
            {
                item.selected = false;
            }
        }

        selected = true;
        CastSelectItem(id);
    }
}
