/*
 * Shows one of three control UIs (tilt, touch or normal) according to the "TypeControl" value in
 * PlayerPrefs, which defaults to touch (1) when nothing is stored. On Start, an object named "Race
 * Panel" only switches the three objects on or off. Any other object calls the public Tilt, Touch
 * or Normal method instead. Those methods also recolor the three buttons, save the choice again
 * and send an analytics event, so a choice saved elsewhere is picked up by the race panel's next
 * Start.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlSelection : MonoBehaviour
{
    public GameObject tilt;

    public GameObject touch;

    public GameObject normal;

    public GameObject tiltBtn;

    public GameObject touchBtn;

    public GameObject normalBtn;

    public Sprite blue;

    public Sprite red;

    /// <summary>
    /// Saved control code: 0 is tilt, 1 is touch and 2 is normal, and any other value activates
    /// nothing.
    /// </summary>
    private int control;

    private void Start()
    {
        control = PlayerPrefs.GetInt("TypeControl", 1);

        if (gameObject.name == "Race Panel")
        {
            if (control == 0)
            {
                TiltRace();
            }
            if (control == 1)
            {
                TouchRace();
            }
            if (control == 2)
            {
                NormalRace();
            }
            // Returning here keeps the race panel from changing button sprites, saving the
            // preference again or sending analytics.
            return;
        }

        if (control == 0)
        {
            Tilt();
        }
        if (control == 1)
        {
            Touch();
        }
        if (control == 2)
        {
            Normal();
        }
    }

    private void TiltRace()
    {
        tilt.SetActive(true);
        touch.SetActive(false);
        normal.SetActive(false);
    }

    private void TouchRace()
    {
        tilt.SetActive(false);
        touch.SetActive(true);
        normal.SetActive(false);
    }

    private void NormalRace()
    {
        tilt.SetActive(false);
        touch.SetActive(false);
        normal.SetActive(true);
    }

    public void Tilt()
    {
        tilt.SetActive(true);
        touch.SetActive(false);
        normal.SetActive(false);
        // The selected button gets the red sprite and the other two get blue.
        tiltBtn.GetComponent<Image>().sprite = red;
        touchBtn.GetComponent<Image>().sprite = blue;
        normalBtn.GetComponent<Image>().sprite = blue;
        PlayerPrefs.SetInt("TypeControl", 0);
        AnalyticsManager.instance.SendEvent("ControlType", "Tilt", string.Empty, -1);
    }

    public void Touch()
    {
        tilt.SetActive(false);
        touch.SetActive(true);
        normal.SetActive(false);
        tiltBtn.GetComponent<Image>().sprite = blue;
        touchBtn.GetComponent<Image>().sprite = red;
        normalBtn.GetComponent<Image>().sprite = blue;
        PlayerPrefs.SetInt("TypeControl", 1);
        AnalyticsManager.instance.SendEvent("ControlType", "Touch", string.Empty, -1);
    }

    public void Normal()
    {
        tilt.SetActive(false);
        touch.SetActive(false);
        normal.SetActive(true);
        tiltBtn.GetComponent<Image>().sprite = blue;
        touchBtn.GetComponent<Image>().sprite = blue;
        normalBtn.GetComponent<Image>().sprite = red;
        PlayerPrefs.SetInt("TypeControl", 2);
        // Normal mode is reported to analytics as "Joystick", not "Normal".
        AnalyticsManager.instance.SendEvent("ControlType", "Joystick", string.Empty, -1);
    }
}
