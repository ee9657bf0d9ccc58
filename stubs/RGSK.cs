// Stand-in for the RGSK racing kit: only the parts of its camera, race manager and car
// controller that the game's scripts set and read.
using UnityEngine;

namespace RGSK
{
    public class PlayerCamera : MonoBehaviour
    {
        public enum CameraMode { Chase, FirstPerson }
        public CameraMode cameraMode;
    }

    public class RaceManager : MonoBehaviour
    {
        public static RaceManager instance;
        public Transform pathContainer;
        public Transform spawnpointContainer;

        private void Awake()
        {
            instance = this;
        }
    }

    public class Car_Controller : MonoBehaviour
    {
        public float sensitivityFactor;
    }
}
