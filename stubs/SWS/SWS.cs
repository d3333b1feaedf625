// Stand-in for the SWS (Simple Waypoint System) plug-in: a path of waypoints and a mover that
// walks it at its speed in scaled time.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    /// <summary>Starts at the first waypoint and moves through each in turn, stopping at the last.</summary>
    public class splineMove : MonoBehaviour
    {
        public float speed = 5;
        public PathManager pathContainer;
        int next = -1;
        float pausedUntil;

        public void StartMove()
        {
            pausedUntil = 0;
            transform.position = pathContainer.waypoints[0].position;
            next = 1;
        }

        public void ChangeSpeed(float value) { speed = value; }

        /// <summary>Stops moving for good.</summary>
        public void Pause(float seconds) { pausedUntil = float.MaxValue; }

        void Update()
        {
            if (next < 0 || pathContainer == null || next >= pathContainer.waypoints.Length || Time.time < pausedUntil) return;
            Vector3 target = pathContainer.waypoints[next].position;
            Vector3 gap = target - transform.position;
            float step = speed * Time.deltaTime;
            if (gap.magnitude <= step)
            {
                transform.position = target;
                next++;
            }
            else
            {
                transform.position += gap.normalized * step;
            }
        }
    }
}
