/*
 * Chooses between the normal and mirrored track layouts from the current stage's mirrorMode flag
 * when the scene starts. In mirror mode, it activates the mirrored path and spawn containers,
 * points RaceManager.instance at them and hides the normal ones; otherwise it does the reverse.
 * The two start-line objects are swapped the same way.
 */
using UnityEngine;
using RGSK;
using UnityEngine.SceneManagement;


public class MirrorSetter : MonoBehaviour
{
    public Transform pathMirrorContainer;
    public Transform spawnMirrorContainer;
    public Transform pathContainer;
    public Transform spawnContainer;

    public GameObject lineasSalidaContainer;
    public GameObject lineasSalidaMirrorContainer;

    void Start()
    {
        Init();
    }

    // Use this for initialization
    public void Init()
    {

        // Each branch enables one set of objects and disables the other, so calling Init again
        // leaves only the layout for the current flag active.
        if (StageManager.GetCurrentStage().mirrorMode)
        {
            // The activeSelf checks skip SetActive whenever the state already matches.
            if (!pathMirrorContainer.gameObject.activeSelf)
            {
                pathMirrorContainer.gameObject.SetActive(true);
            }

            if (!spawnMirrorContainer.gameObject.activeSelf)
            {
                spawnMirrorContainer.gameObject.SetActive(true);
            }

            // Only this branch reassigns RaceManager's containers; the normal branch leaves
            // whatever RaceManager already holds.
            RaceManager.instance.pathContainer = pathMirrorContainer;
            RaceManager.instance.spawnpointContainer = spawnMirrorContainer;

            if (pathContainer.gameObject.activeSelf)
            {
                pathContainer.gameObject.SetActive(false);
            }

            if (spawnContainer.gameObject.activeSelf)
            {
                spawnContainer.gameObject.SetActive(false);
            }

            lineasSalidaContainer.SetActive(false);
            lineasSalidaMirrorContainer.SetActive(true);
        }
        else
        {
            if (!pathContainer.gameObject.activeSelf)
            {
                pathContainer.gameObject.SetActive(true);
            }

            if (!spawnContainer.gameObject.activeSelf)
            {
                spawnContainer.gameObject.SetActive(true);
            }

            if (pathMirrorContainer.gameObject.activeSelf)
            {
                pathMirrorContainer.gameObject.SetActive(false);
            }

            if (spawnMirrorContainer.gameObject.activeSelf)
            {
                spawnMirrorContainer.gameObject.SetActive(false);
            }

            lineasSalidaContainer.SetActive(true);
            lineasSalidaMirrorContainer.SetActive(false);
        }


        
    }
}
