/*
 * Sends game events to Unity Analytics as custom events named by category, with action, label and
 * value as parameters. Value is -1 when not given, and the object survives scene loads.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class AnalyticsManager : MonoBehaviour
{
    #region INSTANCE

    public static AnalyticsManager instance;

    #endregion

    private void Awake()
    {
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void SendEvent(string category, string action, string label, long value = -1)
    {
        Analytics.CustomEvent(category, new Dictionary<string, object>
        {
            { "action", action },
            { "label", label },
            { "value", value }
        });
    }
}
