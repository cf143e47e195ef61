// Stand-in for the bought vehicle asset's EVP camera and input scripts: they keep what they are
// given and drive nothing.
using UnityEngine;

namespace EVP
{
    public class VehicleCameraController : MonoBehaviour
    {
        public Transform target;
    }

    public class VehicleStandardInput : MonoBehaviour
    {
        public float steerInput;
        public bool tilt;
        public void SetSteerInput(float value) => steerInput = value;
        public void SetTilt() => tilt = true;
    }
}
