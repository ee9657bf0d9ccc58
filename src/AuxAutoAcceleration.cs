/*
 * Raises the static VehicleSpawned event when an object carrying this component starts, so
 * listeners learn of each new vehicle without holding a reference to it.
 */
using UnityEngine;

public class AuxAutoAcceleration : MonoBehaviour
{
    #region EVENT HANDLER

    public static event EventHandler VehicleSpawned;
    public delegate void EventHandler();

    public static void CastVehicleSpawned()
    {
        if (VehicleSpawned != null)
        {
            VehicleSpawned();
        }
    }

    #endregion

    private void Start()
    {
        CastVehicleSpawned();
    }
}
