/*
 * Builds a Bezier path through the assigned waypoints when the object starts and gives it to the
 * sibling PathCreator; an empty array leaves the path unchanged.
 */
using UnityEngine;

namespace PathCreation.Examples
{
    [RequireComponent(typeof(PathCreator))]
    public class GeneratePathExample : MonoBehaviour
    {
        public Transform[] waypoints;
        public bool closedLoop = true;

        void Start()
        {
            if (waypoints.Length > 0)
            {
                // Create a new bezier path from the waypoints.
                BezierPath bezierPath = new BezierPath(waypoints, closedLoop, PathSpace.xyz);
                GetComponent<PathCreator>().bezierPath = bezierPath;
            }
        }
    }
}
