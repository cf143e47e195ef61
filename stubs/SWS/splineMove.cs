// Stand-in for the bought waypoint asset's spline mover (SWS): moves nothing, remembers a Stop.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public bool stopped;
        public void Stop() => stopped = true;
    }
}
