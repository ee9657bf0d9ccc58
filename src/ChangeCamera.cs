/*
 * Switches the player camera between chase and first-person views from a UI button and remembers
 * the choice through SerializationManager under "ChaseCamera". Init runs on each VehicleSpawned
 * event to find the camera and the tagged hand and body objects. Change and both setters use those
 * references, so Init has to run before the first click.
 */
using UnityEngine;
using RGSK;
using UnityEngine.UI;

public class ChangeCamera : MonoBehaviour
{
    PlayerCamera pc;

    GameObject fpHand;
    GameObject chaseHand;

    void OnEnable()
    {
        AuxAutoAcceleration.VehicleSpawned += Init;
        GetComponent<Button>().onClick.AddListener(Change);
    }

    void OnDisable()
    {
        AuxAutoAcceleration.VehicleSpawned -= Init;
        GetComponent<Button>().onClick.RemoveListener(Change);
    }

    /// <summary>
    /// Applies visibility for the camera's current mode first, then the saved preference decides
    /// the final mode. When nothing is stored, that preference defaults to chase.
    /// </summary>
    public void Init()
    {
        pc = FindObjectOfType<PlayerCamera>().GetComponent<PlayerCamera>();
        // Each tag lookup runs only while its field is empty, so later spawns reuse the object
        // already held.
        if (fpHand == null)
        {
            fpHand = GameObject.FindGameObjectWithTag("SteeringHand");

        }
        if(chaseHand == null)
        {
            chaseHand = GameObject.FindGameObjectWithTag("Body");
        }

        if (pc.cameraMode == PlayerCamera.CameraMode.Chase)
        {
            fpHand.SetActive(false);
            if(chaseHand != null)
            {
                chaseHand.SetActive(true);
            }
            pc.gameObject.GetComponent<Camera>().nearClipPlane = 3;
        }
        else
        {
            fpHand.SetActive(true);
            if (chaseHand != null)
            {
                chaseHand.SetActive(false);
            }
            pc.gameObject.GetComponent<Camera>().nearClipPlane = 0.2f;
        }

        //Si es true sera la camara exterior
        if (SerializationManager.ReadFileBool("ChaseCamera", true))
        {            
            SetChaseCamera();
        }
        else
        {
            SetFPSCamera();
        }
    }

    /// <summary>
    /// Toggles to the other mode; each setter also saves the new choice, so the next Init restores
    /// it.
    /// </summary>
    public void Change()
    {
        //Cambiar camara
        if (pc.cameraMode == PlayerCamera.CameraMode.Chase)
        {
            SetFPSCamera();
        }
        else
        {
            SetChaseCamera();
        }
    }

    //Modo de Camara
    void SetFPSCamera()
    {
        pc.cameraMode = PlayerCamera.CameraMode.FirstPerson;
        pc.gameObject.GetComponent<Camera>().nearClipPlane = 0.2f;
        fpHand.SetActive(true);
        if (chaseHand != null)
        {
            chaseHand.SetActive(false);
        }
        SerializationManager.SaveFile("ChaseCamera", false);

    }

    void SetChaseCamera()
    {
        pc.cameraMode = PlayerCamera.CameraMode.Chase;
        // The chase view uses a near clip plane of 3, while first person uses 0.2.
        pc.gameObject.GetComponent<Camera>().nearClipPlane = 3;
        fpHand.SetActive(false);
        if (chaseHand != null)
        {
            chaseHand.SetActive(true);
        }
        SerializationManager.SaveFile("ChaseCamera", true);

    }
}
