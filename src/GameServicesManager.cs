/*
 * Sends leaderboard scores and achievements through Unity's Social API, and each result callback
 * only logs whether it succeeded. Achievements are reported at 100 percent, that is, complete.
 */
using UnityEngine;

public class GameServicesManager : MonoBehaviour
{
    #region INSTANCE

    public static GameServicesManager instance;

    #endregion

    private void Awake()
    {
        instance = this;
    }

    public void SubmitScore(string board, long score)
    {
        Social.ReportScore(score, board, success => Debug.Log("Score sent to " + board + ": " + success));
    }

    public void ReportAchievement(string id)
    {
        Social.ReportProgress(id, 100.0, success => Debug.Log("Achievement " + id + " reported: " + success));
    }
}
