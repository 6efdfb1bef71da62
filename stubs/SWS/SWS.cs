// Stand-in for the Simple Waypoint System plug-in: a path of waypoints and the mover that follows one.
using UnityEngine;

namespace SWS
{
    public class PathManager : MonoBehaviour
    {
        public Transform[] waypoints;
    }

    public class splineMove : MonoBehaviour
    {
        public PathManager pathContainer;
        public void SetPathContainer(PathManager newPath) => pathContainer = newPath;
        public Vector3 GetFirstPosition() => pathContainer.waypoints[0].position;
    }
}
