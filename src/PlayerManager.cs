/*
 * Stores the player and team names in PlayerPrefs, giving New Player and New Team until a name is
 * saved.
 */
using UnityEngine;

public static class PlayerManager
{
    public static string playerName
    {
        get => PlayerPrefs.GetString("PlayerName", "New Player");
        set => PlayerPrefs.SetString("PlayerName", value);
    }

    public static string teamName
    {
        get => PlayerPrefs.GetString("TeamName", "New Team");
        set => PlayerPrefs.SetString("TeamName", value);
    }
}
