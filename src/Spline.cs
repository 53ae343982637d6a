using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Smooth path through its points (Catmull-Rom); t runs from 0 at the first point to 1 at the
/// last.
/// </summary>
[Serializable]
public class Spline
{
    public List<Vector3> points = new List<Vector3>();

    public Vector3 GetPoint(float t)
    {
        if (points.Count == 0)
        {
            return Vector3.zero;
        }
        if (points.Count == 1)
        {
            return points[0];
        }

        int numberSegment = points.Count - 1;
        float tSegment = Mathf.Clamp01(t) * numberSegment;
        int i = Mathf.Min((int)tSegment, numberSegment - 1);
        float u = tSegment - i;

        Vector3 p0 = points[Mathf.Max(i - 1, 0)];
        Vector3 p1 = points[i];
        Vector3 p2 = points[i + 1];
        Vector3 p3 = points[Mathf.Min(i + 2, numberSegment)];

        float u2 = u * u;
        float u3 = u2 * u;
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u2 +
                       (3f * p1 - p0 - 3f * p2 + p3) * u3);
    }

    /// <summary>
    /// Length of the straight lines between the points, close to the curve's length.
    /// </summary>
    public float GetLength()
    {
        float length = 0;
        for (int i = 1; i < points.Count; i++)
        {
            length += Vector3.Distance(points[i - 1], points[i]);
        }
        return length;
    }
}
