/*
 * Gives a booster pack in exchange for glory points, at most once per waitSeconds (eight hours by
 * default). The points are saved in PlayerPrefs and added by race rewards. Open needs the
 * countdown under clockKey finished and gloryPointsRequired points, then spends them, opens the
 * pack, starts the next wait and raises OnOpen.
 */
using UnityEngine;

public class GloryRewardManager : MonoBehaviour
{
    #region INSTANCE

    public static GloryRewardManager instance;

    #endregion

    #region EVENT HANDLER

    public static event EventHandler OnOpen;
    public delegate void EventHandler();

    public static void CastOpen()
    {
        if (OnOpen != null)
        {
            OnOpen();
        }
    }

    #endregion

    [Header("Setup")]
    public BoosterPackInfo pack;
    public string clockKey = "GloryReward";
    public int waitSeconds = 8 * 3600;
    public int gloryPointsRequired = 10;

    public int gloryPoints
    {
        get => PlayerPrefs.GetInt("GloryPoints", 0);
        set => PlayerPrefs.SetInt("GloryPoints", value);
    }

    private void Awake()
    {
        instance = this;
    }

    public bool IsAvailable()
    {
        return ClockManager.GetTimeLeft(clockKey) <= System.TimeSpan.Zero;
    }

    public bool CanOpen()
    {
        return IsAvailable() && gloryPoints >= gloryPointsRequired;
    }

    public void Open()
    {
        if (!CanOpen())
        {
            return;
        }

        // With 13 points and 10 required, 3 remain toward the next box.
        gloryPoints -= gloryPointsRequired;
        pack.OpenBoosterPack();
        ClockManager.StartWait(clockKey, waitSeconds);
        CastOpen();
    }
}
