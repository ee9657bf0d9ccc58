/*
 * Runs races through StartRace and RestartRace and checks what each race scene sets up from saved
 * choices. The checks cover the camera mode, control scheme and pop-up, steering sensitivity,
 * mirrored tracks, weather and tree meshes. RestartRace reloads Race without booting again, so
 * PlayerPrefs and static state carry over, and each test checks that a choice survives it.
 */
using System.Linq;
using RGSK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class RaceTests : GameTest
{
    /// <summary>
    /// The track name stays in PlayerPrefs from the earlier start, so the same track loads again.
    /// </summary>
    private static void RestartRace()
    {
        SceneManager.LoadScene("Race");
        Host.Frame();
    }

    [Fact]
    public void CameraSwitchesAndIsKeptForTheNextRace()
    {
        StartRace("Desert");
        PlayerCamera camera = Host.Find<PlayerCamera>("Main Camera");
        // Chase view uses a near clip plane of 3 with the car body shown; first person uses 0.2
        // with the steering hand instead.
        Assert.Equal((PlayerCamera.CameraMode.Chase, false, true, 3f), (camera.cameraMode, Shown("Steering Hand"), Shown("Body"), Host.Find<Camera>("Main Camera").nearClipPlane));
        // The button is switched off and on before being pressed, so the press is checked after it
        // is enabled again.
        Host.Find("Camera Button").SetActive(false);
        Host.Find("Camera Button").SetActive(true);

        Host.Press("Camera Button");
        Assert.Equal((PlayerCamera.CameraMode.FirstPerson, true, false, 0.2f), (camera.cameraMode, Shown("Steering Hand"), Shown("Body"), Host.Find<Camera>("Main Camera").nearClipPlane));

        RestartRace();
        Assert.Equal(PlayerCamera.CameraMode.FirstPerson, Host.Find<PlayerCamera>("Main Camera").cameraMode);
        Assert.True(Shown("Steering Hand"));
    }

    [Fact]
    public void ControlChoiceIsMarkedSavedAndUsedInTheRace()
    {
        StartGame();
        // Touch is the default scheme and is marked with the Red sprite, the others with Blue.
        Assert.Equal((false, true, false, "Red"), (Shown("Tilt Preview"), Shown("Touch Preview"), Shown("Normal Preview"), Host.Find<Image>("Touch").sprite.name));
        Assert.Contains("Analytics ControlType action=Tilt", Logged(() => Host.Press("Tilt")));
        Assert.Equal((true, false, false), (Shown("Tilt Preview"), Shown("Touch Preview"), Shown("Normal Preview")));
        Assert.Equal(("Red", "Blue", "Blue"), (Host.Find<Image>("Tilt").sprite.name, Host.Find<Image>("Touch").sprite.name, Host.Find<Image>("Normal").sprite.name));
        // Tilt is saved as control type 0 and used by the next race.
        Assert.Equal(0, PlayerPrefs.GetInt("TypeControl"));

        PlayerPrefs.SetString("TrackName", "Desert");
        RestartRace();
        Assert.Equal((true, false, false), (Shown("Tilt Controls"), Shown("Touch Controls"), Shown("Joystick Controls")));
    }

    [Fact]
    public void RacePanelShowsTouchByDefaultAndTheClosedPopUpStaysClosed()
    {
        StartRace("Desert");
        Assert.Equal((false, true, false), (Shown("Tilt Controls"), Shown("Touch Controls"), Shown("Joystick Controls")));
        Assert.True(Shown("Control PopUp"));
        // Closing the pop-up is remembered, so it stays closed after the restart.
        Host.Press("Control PopUp Close");
        Assert.False(Shown("Control PopUp"));

        RestartRace();
        Assert.False(Shown("Control PopUp"));
    }

    [Theory]
    [InlineData(5, 0)]
    [InlineData(4, 1)]
    [InlineData(3, 3)]
    [InlineData(2, 3)]
    [InlineData(1, 4)]
    [InlineData(0, 5)]
    public void SensitivitySetsTheSteeringFactorAndIsSaved(int value, float factor)
    {
        StartRace("Desert");
        Slider slider = Host.Find<Slider>("Sensitivity");
        Assert.Equal(3, slider.value);
        slider.value = value;
        Host.Find<SensitivityController>("Sensitivity").ChangeSensitivity();
        Assert.Equal(factor, Host.Find<Car_Controller>("Player Car").sensitivityFactor);

        RestartRace();
        Assert.Equal(value, Host.Find<Slider>("Sensitivity").value);
    }

    [Fact]
    public void SensitivityControllerEnabledBeforeThePlayerCarSpawns()
    {
        // The controller is added before any car with the Player tag exists; after one frame,
        // slider value 4 still gives factor 1 on that car.
        StartGame();
        Slider slider = new GameObject("Sensitivity").AddComponent<Slider>();
        SensitivityController controller = slider.gameObject.AddComponent<SensitivityController>();
        Assert.Equal(3, slider.value);

        GameObject car = new GameObject("Player Car") { tag = "Player" };
        car.AddComponent<Car_Controller>();
        car.AddComponent<AuxAutoAcceleration>();
        Host.Frame();
        slider.value = 4;
        controller.ChangeSensitivity();
        Assert.Equal(1, car.GetComponent<Car_Controller>().sensitivityFactor);
    }

    [Theory]
    [InlineData("Desert Mirror", true)]
    [InlineData("Desert", false)]
    public void MirrorTrackSwitchesPathsSpawnsAndStartLines(string track, bool mirror)
    {
        StartRace(track);
        // Only the mirrored or only the plain set of paths, spawns and start lines is active, and
        // RaceManager points at the active one.
        Assert.Equal((mirror, mirror, mirror), (Shown("Path Mirror"), Shown("Spawn Points Mirror"), Shown("Start Lines Mirror")));
        Assert.Equal((!mirror, !mirror, !mirror), (Shown("Path"), Shown("Spawn Points"), Shown("Start Lines")));
        Assert.Equal(mirror ? "Path Mirror" : "Path", RaceManager.instance.pathContainer.name);
        Assert.Equal(mirror ? "Spawn Points Mirror" : "Spawn Points", RaceManager.instance.spawnpointContainer.name);
        Assert.Equal(track, Label("Circuit Label"));
    }

    [Fact]
    public void WeatherTurnsOnOneEffectWhenTheRollAllows()
    {
        StartRace("Desert");
        WeatherManager weather = Host.Find<WeatherManager>("Weather");
        weather.weatherFx.ForEach(fx => fx.gameObject.SetActive(false));
        RenderSettings.skybox = null;
        // A probability of −1 lets no roll pass, so re-enabling leaves every effect off and the
        // skybox unset.
        weather.weatherFxProbability = -1;
        weather.gameObject.SetActive(false);
        weather.gameObject.SetActive(true);
        Assert.Null(RenderSettings.skybox);

        // At 100 every roll passes and exactly one effect turns on, looping, with the skybox and
        // ambient color at the same index.
        weather.weatherFxProbability = 100;
        weather.gameObject.SetActive(false);
        weather.gameObject.SetActive(true);
        ParticleSystem fx = Assert.Single(weather.weatherFx, f => f.gameObject.activeSelf);
        int i = weather.weatherFx.IndexOf(fx);
        Assert.True(fx.main.loop);
        Assert.Equal((weather.skyboxes[i], weather.ambientColor[i], UnityEngine.Rendering.AmbientMode.Trilight), (RenderSettings.skybox, RenderSettings.ambientLight, RenderSettings.ambientMode));
    }

    [Fact]
    public void TreesGetAMeshOnTheNextFrame()
    {
        StartRace("Desert");
        TreesAsigner trees = Host.Find<TreesAsigner>("Trees");
        // Within one frame the flag is cleared and every tree is given one of the listed meshes.
        trees.assign = true;
        Host.Frame();

        Assert.False(trees.assign);
        Assert.All(trees.trees, tree => Assert.Contains(tree.mesh, trees.treesMesh));
    }
}
