/*
 * Shows the release-notes panel once per application version. On enable, it checks a PlayerPrefs
 * key built from Application.version; if the key is unset, it opens the panel two seconds later
 * and marks the key.
 */
using UnityEngine;
using UnityEngine.UI;

public class OnEnableShowVersion : MonoBehaviour
{
    [Header("Version Notes")]
    public GameObject versionNotes;
    public Text versionTitle;

    void OnEnable()
    {
        CheckVersionNotes();
    }

    void CheckVersionNotes()
    {
        Debug.Log("Version: " + Application.version);
        if (PlayerPrefs.GetInt("VersionNotes_" +  Application.version, 0) == 0)
        {
            Debug.Log("Version Notes Active in 2 seconds");
            // Invoke finds the method by its string name, so renaming ShowVersionNotes would stop
            // the panel from opening.
            Invoke("ShowVersionNotes", 2f);
        }
    }

    void ShowVersionNotes()
    {
        versionTitle.text = "Version " + Application.version + " News";
        versionNotes.SetActive(true);
        PlayerPrefs.SetInt("VersionNotes_" + Application.version, 1);
    }
}
