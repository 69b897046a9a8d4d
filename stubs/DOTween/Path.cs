// Stand-in for DOTween's DG.Tweening.Plugins.Core.PathCore.Path: waypoints (linear or Catmull-Rom) walked at constant speed.
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    internal sealed class Path
    {
        readonly List<Vector3> points = new List<Vector3>();
        readonly List<float> lengths = new List<float>();

        internal Path(Vector3 start, Vector3[] waypoints, PathType type, int resolution)
        {
            var wps = new List<Vector3> { start };
            if (waypoints != null) wps.AddRange(waypoints);
            if (type == PathType.CatmullRom && wps.Count > 2)
            {
                if (resolution < 1) resolution = 1;
                points.Add(wps[0]);
                for (int i = 0; i < wps.Count - 1; i++)
                {
                    Vector3 p0 = wps[i > 0 ? i - 1 : i], p1 = wps[i], p2 = wps[i + 1], p3 = wps[i + 2 < wps.Count ? i + 2 : i + 1];
                    for (int s = 1; s <= resolution; s++) points.Add(CatmullRom(p0, p1, p2, p3, (float)s / resolution));
                }
            }
            else points.AddRange(wps);
            float total = 0f;
            lengths.Add(0f);
            for (int i = 1; i < points.Count; i++)
            {
                total += Vector3.Distance(points[i - 1], points[i]);
                lengths.Add(total);
            }
        }

        static Vector3 CatmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
        {
            float t2 = t * t, t3 = t2 * t;
            return 0.5f * (2f * p1 + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
        }

        internal Vector3 Evaluate(float fraction)
        {
            if (points.Count == 1) return points[0];
            float total = lengths[lengths.Count - 1];
            if (fraction <= 0f) return points[0];
            if (fraction >= 1f || total <= 0f) return points[points.Count - 1];
            float d = fraction * total;
            int i = lengths.BinarySearch(d);
            if (i >= 0) return points[i];
            i = ~i;
            float segment = lengths[i] - lengths[i - 1];
            return Vector3.LerpUnclamped(points[i - 1], points[i], segment > 0f ? (d - lengths[i - 1]) / segment : 1f);
        }
    }
}
