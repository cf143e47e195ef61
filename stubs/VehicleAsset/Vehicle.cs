// Stand-in for the bought vehicle asset's global-namespace scripts: plain behaviours, and a
// MobileInput that keeps the boost it is given.
using UnityEngine;

public class MobileInput : MonoBehaviour
{
    public bool boost;
    public void SetBoost(bool value) => boost = value;
}

public class VehicleParent : MonoBehaviour { }
public class Suspension : MonoBehaviour { }
public class Wheel : MonoBehaviour { }
