// Stand-in for DOTween's path: the waypoints (straight or Catmull-Rom smoothed) as a polyline walked by distance.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// A CatmullRom path is sampled <c>resolution</c> times per segment on the uniform Catmull-Rom curve
    /// through the waypoints (ends repeated). Point(p) lies at p times the length along it, so the target
    /// moves at a constant speed.
    /// </summary>
    internal sealed class PathCurve
    {
        readonly Vector3[] points;
        readonly float[] distances;

        public float Length { get { return distances[distances.Length - 1]; } }

        public PathCurve(IList<Vector3> waypoints, PathType type, int resolution)
        {
            points = type == PathType.CatmullRom ? Smooth(waypoints, resolution) : new List<Vector3>(waypoints).ToArray();
            distances = new float[points.Length];
            for (int i = 1; i < points.Length; i++) distances[i] = distances[i - 1] + Vector3.Distance(points[i - 1], points[i]);
        }

        public Vector3 Point(float p)
        {
            if (points.Length == 1) return points[0];
            float d = Mathf.Clamp01(p) * Length;
            int i = 1;
            while (i < points.Length - 1 && distances[i] < d) i++;
            float span = distances[i] - distances[i - 1];
            return Vector3.Lerp(points[i - 1], points[i], span > 0 ? (d - distances[i - 1]) / span : 1);
        }

        static Vector3[] Smooth(IList<Vector3> w, int resolution)
        {
            List<Vector3> result = new List<Vector3>();
            int last = w.Count - 1;
            for (int i = 0; i < last; i++)
            {
                Vector3 p0 = w[Math.Max(i - 1, 0)], p1 = w[i], p2 = w[i + 1], p3 = w[Math.Min(i + 2, last)];
                for (int s = 0; s < resolution; s++)
                {
                    float t = (float)s / resolution;
                    result.Add(0.5f * (2 * p1 + (p2 - p0) * t + (2 * p0 - 5 * p1 + 4 * p2 - p3) * (t * t) + (3 * p1 - p0 - 3 * p2 + p3) * (t * t * t)));
                }
            }
            result.Add(w[last]);
            return result.ToArray();
        }
    }
}
