/*
 * Randomly applies a weather effect when enabled. On a passing roll, it picks an index and applies
 * the particle system, skybox and ambient colour at that index, so the three lists must line up by
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

public class WeatherManager : MonoBehaviour
{

    public List<ParticleSystem> weatherFx;
    public List<Material> skyboxes;

    public List<Color> ambientColor;

    [Range(0, 100)]
    public int weatherFxProbability; // I prefer 45 on a gameplay basis

    private int selectedIndex;
    private ParticleSystem.MainModule selectedFx;

    void OnEnable()
    {
        
        // Rolls run from 0 to 99 and pass when they are not above the setting, so a setting of 45
        // lets 46 of 100 rolls through.
        if (UnityEngine.Random.Range(0, 100) > weatherFxProbability)
          return;

        Debug.Log("Habrá lluvia o algo");

        selectedIndex = UnityEngine.Random.Range(0, weatherFx.Count);
        // Picking the last index also deactivates this GameObject, but the lines below still run
        // for that index.
        if (selectedIndex == weatherFx.Count - 1) this.gameObject.SetActive(false);
        selectedFx = weatherFx[selectedIndex].main;
        ActivateWeatherFx();      
    }

    private void ActivateWeatherFx()
    {
       
        weatherFx[selectedIndex].gameObject.SetActive(true);
        RenderSettings.skybox = skyboxes[selectedIndex];
        RenderSettings.ambientMode = UnityEngine.Rendering.AmbientMode.Trilight;
        RenderSettings.ambientLight = ambientColor[selectedIndex];
        selectedFx.loop = true;
    }
            
    private void DeactivateWeatherFx()
    {
        selectedFx.loop = false;
    }
}
