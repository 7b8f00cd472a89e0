// Stand-in for the EVP vehicle physics plug-in: its inspector values and camera modes, with no physics.
using UnityEngine;

namespace EVP
{
    public class VehicleController : MonoBehaviour
    {
        public float maxSpeedForward, maxBrakeForce, maxDriveForce;
    }

    public class VehicleCameraController : MonoBehaviour
    {
        public enum Mode { SmoothFollow }
        public Mode mode;
        public Transform target;
    }
}
