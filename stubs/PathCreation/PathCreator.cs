// Stand-in for the Path Creator asset (PathCreation): a bezier path's points from its waypoints, held by a PathCreator.
using System.Collections.Generic;
using UnityEngine;

namespace PathCreation
{
    public enum PathSpace
    {
        xyz,
        xy,
        xz
    }

    public class BezierPath
    {
        // Anchor, control, control, anchor, ...: each segment's two control points at its thirds.
        public readonly List<Vector3> Points = new List<Vector3>();
        public readonly bool IsClosed;

        public BezierPath(Transform[] points, bool isClosed, PathSpace space)
        {
            IsClosed = isClosed;
            for (int i = 0; i < points.Length; i++)
            {
                Vector3 anchor = Flatten(points[i].position, space);
                Points.Add(anchor);
                if (i < points.Length - 1 || isClosed)
                {
                    Vector3 next = Flatten(points[(i + 1) % points.Length].position, space);
                    Points.Add(Vector3.Lerp(anchor, next, 1f / 3));
                    Points.Add(Vector3.Lerp(anchor, next, 2f / 3));
                }
            }
        }

        static Vector3 Flatten(Vector3 point, PathSpace space)
        {
            if (space == PathSpace.xy)
            {
                point.z = 0;
            }
            if (space == PathSpace.xz)
            {
                point.y = 0;
            }
            return point;
        }
    }

    public class PathCreator : MonoBehaviour
    {
        public BezierPath bezierPath;
    }
}
