/*
 * Describes a booster pack asset by name, icon and contents of coins, hard coins and card amounts.
 * Opening grants nothing here: it only raises the static OnOpenBoosterPack event with the
 * contents, and subscribers do the granting. The free and glory reward boxes and race rewards all
 * open packs this way.
 */
using System.Collections.Generic;
using UnityEngine;

public class BoosterPackInfo : ScriptableObject
{
    #region EVENT HANDLER

    public static event EventHandlerContent OnOpenBoosterPack;
    public delegate void EventHandlerContent(ContentInfo content);

    public static void CastOpenBoosterPack(ContentInfo content)
    {
        if (OnOpenBoosterPack != null)
        {
            OnOpenBoosterPack(content);
        }
    }

    #endregion

    [System.Serializable]
    public class CardSetup
    {
        public CardInfo card;
        public int amount;
    }

    [System.Serializable]
    public class ContentInfo
    {
        public int coins;
        public int hardCoins;
        public List<CardSetup> cards = new List<CardSetup>();
    }

    public string packName;
    public Sprite icon;
    public ContentInfo content = new ContentInfo();

    public void OpenBoosterPack()
    {
        CastOpenBoosterPack(content);
    }
}
