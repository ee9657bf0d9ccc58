/*
 * Publishes the inspector's stage list as the static stages in Awake. GetCurrentStage finds the
 * stage whose stageName equals the TrackName saved in PlayerPrefs. The first match wins, and no
 * match gives null.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageManager : MonoBehaviour
{
    [System.Serializable]
    public class Stage
    {
        public string stageName;
        public bool mirrorMode;
    }

    [Header("Setup")]
    public List<Stage> stagesSetup;

    public static List<Stage> stages;

    private void Awake()
    {
        stages = stagesSetup;
    }

    public static Stage GetCurrentStage()
    {
        Stage current = null;

        foreach (Stage stage in stages)
        {
            if (stage.stageName == PlayerPrefs.GetString("TrackName"))
            {
                current = stage;
                break;
            }
        }

        return current;
    }
}
