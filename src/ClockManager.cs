/*
 * Tracks countdowns whose end time is saved in PlayerPrefs as DateTime ticks under a key, so a
 * wait survives restarts. The static StartWait and GetTimeLeft let reward managers use them
 * without an instance. A component instance watches its key every frame: a newly saved future end
 * raises OnRestart, and reaching the watched end raises OnFinishWait once.
 */
using System;
using UnityEngine;

public class ClockManager : MonoBehaviour
{
    #region EVENT HANDLER

    public event EventHandler OnFinishWait;
    public event EventHandler OnRestart;
    public delegate void EventHandler();

    private void CastFinishWait()
    {
        if (OnFinishWait != null)
        {
            OnFinishWait();
        }
    }

    private void CastRestart()
    {
        if (OnRestart != null)
        {
            OnRestart();
        }
    }

    #endregion

    [Header("Setup")]
    public string key; // the key under which the reward box's manager saves the end of its wait

    private DateTime endTime;
    private bool waiting;

    /// <summary>
    /// Hours come from TotalHours, so waits longer than a day keep counting up. With 1 day 2 h 5
    /// min left, the short format is 26:05. Minutes and seconds are the remainders.
    /// </summary>
    public int hours => (int)GetTimeLeft(key).TotalHours;
    public int mins => GetTimeLeft(key).Minutes;
    public int secs => GetTimeLeft(key).Seconds;

    public static void StartWait(string key, int seconds)
    {
        PlayerPrefs.SetString(key, DateTime.Now.AddSeconds(seconds).Ticks.ToString());
    }

    public static TimeSpan GetTimeLeft(string key)
    {
        TimeSpan left = GetEndTime(key) - DateTime.Now;
        return left > TimeSpan.Zero ? left : TimeSpan.Zero;
    }

    private static DateTime GetEndTime(string key)
    {
        // A key never saved reads as tick 0, far in the past, so its time left is zero.
        return new DateTime(long.Parse(PlayerPrefs.GetString(key, "0")));
    }

    // shortFormat: "hh:mm", else "hh:mm:ss"
    public string GetCurrentTime(bool shortFormat)
    {
        string time = hours.ToString("00") + ":" + mins.ToString("00");
        return shortFormat ? time : time + ":" + secs.ToString("00");
    }

    private void OnEnable()
    {
        endTime = GetEndTime(key);
        waiting = endTime > DateTime.Now;
    }

    private void Update()
    {
        DateTime savedEndTime = GetEndTime(key);

        // Any change to the saved end, such as a StartWait call from elsewhere, is picked up here.
        // A new end already in the past raises nothing.
        if (savedEndTime != endTime)
        {
            endTime = savedEndTime;
            waiting = endTime > DateTime.Now;

            if (waiting)
            {
                CastRestart();
            }
        }
        else if (waiting && DateTime.Now >= endTime)
        {
            waiting = false;
            CastFinishWait();
        }
    }
}
