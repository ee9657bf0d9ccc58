/*
 * Ties a slider to the player car's sensitivityFactor and stores the slider position under
 * "Sensitivity", with 3 as the default. Init reruns on each VehicleSpawned event to find the newly
 * tagged Player car.
 */
using UnityEngine;
using UnityEngine.UI;
using RGSK;

public class SensitivityController : MonoBehaviour
{
    Car_Controller ccPlayer;
    Slider slider;

    void OnEnable()
    {

        AuxAutoAcceleration.VehicleSpawned += Init;
        Init();
    }

    void OnDisable()
    {
        AuxAutoAcceleration.VehicleSpawned -= Init;
    }

    void Init()
    {
        ccPlayer = GameObject.FindGameObjectWithTag("Player")?.GetComponent<Car_Controller>();
        slider = GetComponent<Slider>();
        slider.value = SerializationManager.ReadFileInt("Sensitivity", 3);
    }

    public void ChangeSensitivity()
    {
        if (ccPlayer == null || slider == null)
        {
            Init();
        }

        // Slider positions map inversely to the factor: 5 gives 0, 4 gives 1, 2 gives 3, 1 gives 4
        // and 0 gives 5. Any other value, such as 3, is used as it is.
        if (slider.value == 5)
        {
            ccPlayer.sensitivityFactor = 0;
        }
        else if (slider.value == 4)
        {
            ccPlayer.sensitivityFactor = 1;
        }
        else if (slider.value == 2)
        {
            ccPlayer.sensitivityFactor = 3;
        }
        else if (slider.value == 1)
        {
            ccPlayer.sensitivityFactor = 4;
        }
        else if (slider.value == 0)
        {
            ccPlayer.sensitivityFactor = 5;
        }
        else
        {
            ccPlayer.sensitivityFactor = slider.value;
        }

        // The raw slider position is saved rather than the factor, so Init restores the slider
        // position.
        SerializationManager.SaveFile("Sensitivity", (int)slider.value);
    }
    
}
