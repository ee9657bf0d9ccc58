/*
 * Item slot showing an item's icon, cards and a button label. Two slots are marked as main, A for
 * bikes and B for drivers, and register themselves statically in Awake. Clicking an unlocked
 * non-main slot swaps its item with the matching main slot and selects it. At Start, the main
 * slots broadcast the id of the currently selected bike or rider through OnInitSelect. The slot
 * holding that item then selects itself, which moves the item into the main slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemSetter : MonoBehaviour
{
    [Header("Setup")]
    public ItemInfo item;
    public bool isMainA;
    public bool isMainB;
    /// <summary>
    /// These are set in Awake, so they exist before any Start-time SelectItem swaps into them.
    /// </summary>
    public static ItemSetter mainItemSetterA;
    public static ItemSetter mainItemSetterB;

    [Header("UI References")]
    public Image icon;
    public Button button;
    public Text buttonText;
    public List<CardSetter> cardSetters;

    public delegate void EventHandlerStr(string s);

    /// <summary>
    /// Only setters enabled at broadcast time receive it, because subscription happens in OnEnable.
    /// </summary>
    public static event EventHandlerStr OnInitSelect;

    public static void NotifyInitSelect(string id)
    {
        OnInitSelect?.Invoke(id);
    }

    private void InitSet()
    {
        //To select main car and rider
        if (isMainA)
        {
            ItemInfo init = GetSelectedBike();
            NotifyInitSelect(init.id);
        }
        else if (isMainB)
        {
            ItemInfo init = GetSelectedRider();
            NotifyInitSelect(init.id);
        }
    }

    private void InitSetChecker(string id)
    {
        // A main slot also receives its own broadcast, but SelectItem ignores main slots.
        if (id == item.id)
        {
            SelectItem();
        }
    }

    void Awake()
    {
        if (isMainA)
        {
            mainItemSetterA = this;
        }

        if (isMainB)
        {
            mainItemSetterB = this;
        }
    }

    void Start()
    {
        InitSet();
        button.onClick.AddListener(SelectItem);
    }

    private void OnEnable()
    {
        SetSkin();
        ItemInfo.OnSelectItem += CheckSelect;
        OnInitSelect += InitSetChecker;
    }

    private void OnDisable()
    {
        ItemInfo.OnSelectItem -= CheckSelect;
        OnInitSelect -= InitSetChecker;
    }

    private void CheckSelect(string id)
    {
        // The id is ignored; every selection redraws every enabled slot, including the swapped
        // ones.
        SetSkin();
    }

    private void SetSkin()
    {
        icon.sprite = item.icon;
        // Main slots always read "Selected"; all others read "Locked" or "Use".
        buttonText.text = (isMainA || isMainB) ? "Selected" : (item.unlocked == false ? "Locked" : "Use");

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            // Toggling off and on again moves each CardSetter's event subscriptions to the newly
            // assigned card.
            cardSetters[i].gameObject.SetActive(false);
            cardSetters[i].card = item.cards[i];
        }

        //cards
        for (int i = 0; i < cardSetters.Count; i++)
        {
            cardSetters[i].gameObject.SetActive(true); 
        }
    }

    private void SelectItem()
    {
        if (isMainA || isMainB || !item.unlocked)
        {
            return;
        }

        ItemInfo aux = item;

        // Example: this slot holds bike X and main A holds Y; afterwards this slot holds Y, main A
        // holds X, and X is selected. Types other than BIKE and DRIVER are selected without a
        // swap.
        if (item.itemType == ItemInfo.itemTypes.BIKE)
        {
            item = mainItemSetterA.item;
            mainItemSetterA.item = aux;
        }
        else if (item.itemType == ItemInfo.itemTypes.DRIVER)
        {
            item = mainItemSetterB.item;
            mainItemSetterB.item = aux;
        }

        aux.SelectItem();
    }

    public static ItemInfo GetSelectedBike()
    {
        // Returns the first selected bike in GuiManager.items, or null.
        ItemInfo selected = null;

        foreach (ItemInfo item in GuiManager.items)
        {
            if (item.itemType == ItemInfo.itemTypes.BIKE && item.selected)
            {
                selected = item;
                break;
            }
        }

        return selected;
    }

    public static ItemInfo GetSelectedRider()
    {
        ItemInfo selected = null;

        foreach (ItemInfo item in GuiManager.items)
        {
            if (item.itemType == ItemInfo.itemTypes.DRIVER && item.selected)
            {
                selected = item;
                break;
            }
        }

        return selected;
    }
}
