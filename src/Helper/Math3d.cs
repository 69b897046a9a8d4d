/*
 * Finds where two 3D lines, each given by a point and a direction, intersect. It succeeds only
 * when the lines lie in one plane and are not parallel; otherwise it returns false with a zero
 * intersection.
 */
using UnityEngine;

public static class Math3d
{
    public static bool LineLineIntersection(out Vector3 intersection, Vector3 linePoint1, Vector3 lineVec1, Vector3 linePoint2, Vector3 lineVec2)
    {
        Vector3 between = linePoint2 - linePoint1;
        Vector3 cross12 = Vector3.Cross(lineVec1, lineVec2);
        Vector3 crossBetween2 = Vector3.Cross(between, lineVec2);
        float denom = cross12.sqrMagnitude;
        // The first test checks coplanarity and the second rejects parallel directions, whose
        // cross product is near zero.
        if (Mathf.Abs(Vector3.Dot(between, cross12)) < 0.0001f && denom > 0.0001f)
        {
            // s scales lineVec1 from linePoint1 to the crossing point.
            float s = Vector3.Dot(crossBetween2, cross12) / denom;
            intersection = linePoint1 + lineVec1 * s;
            return true;
        }
        intersection = Vector3.zero;
        return false;
    }
}
