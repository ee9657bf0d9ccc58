/*
 * Gives a free booster pack that can be opened again only after waitSeconds, four hours by
 * default. Open checks the countdown under clockKey, opens the pack, saves the next end time and
 * raises OnOpen. A call made while the wait runs does nothing, and CanOpen adds no condition to
 * IsAvailable.
 */
using UnityEngine;

public class FreeRewardManager : MonoBehaviour
{
    #region INSTANCE

    public static FreeRewardManager instance;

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
    public string clockKey = "FreeReward";
    public int waitSeconds = 4 * 3600;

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
        return IsAvailable();
    }

    public void Open()
    {
        if (!CanOpen())
        {
            return;
        }

        pack.OpenBoosterPack();
        ClockManager.StartWait(clockKey, waitSeconds);
        CastOpen();
    }
}
