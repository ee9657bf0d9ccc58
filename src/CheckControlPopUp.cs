/*
 * Hides a pop-up for good once it is closed, using a PlayerPrefs flag that Start checks on later
 * loads.
 */
using UnityEngine;

public class CheckControlPopUp : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        if (PlayerPrefs.GetInt("ClosedPopUp", 0) == 1)
        {
            this.gameObject.SetActive(false);
        }
    }

    public void Close()
    {
        PlayerPrefs.SetInt("ClosedPopUp", 1);
        gameObject.SetActive(false);
    }
}
