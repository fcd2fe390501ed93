// Stand-in for the waypoint movement asset package (SWS): only the member the scripts call; not that
// package. There is no path here, so pausing only records how long the path movement waits.
using UnityEngine;

namespace SWS
{
    public class splineMove : MonoBehaviour
    {
        public float pausedUntil;

        /// <summary>Stops the object's path movement for that many seconds.</summary>
        public void Pause(float seconds) => pausedUntil = Time.time + seconds;
    }
}
