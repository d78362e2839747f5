/*
 * Samples a quadratic Bezier curve into a fixed number of points, used for arc paths such as
 * jumps.
 */
using UnityEngine;

public class BezierUtils
{
    /// <summary>
    /// Evaluates (1-t)²·p0 + 2(1-t)t·p1 + t²·p2. The curve passes through p0 at t=0 and p2 at t=1,
    /// and bends toward p1 without reaching it.
    /// </summary>
    private static Vector3 CalculateQuadraticBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float u = 1f - t;
        float tt = t * t;
        float uu = u * u;
        Vector3 point = uu * p0;
        point += 2f * u * t * p1;
        return point + tt * p2;
    }

    public static Vector3[] GetBezierList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        Vector3[] points = new Vector3[segmentNum];
        // Samples run from t=1/n to t=1, so the start point is excluded and the last entry equals
        // endPoint. For example, n=20 gives t=0.05, 0.10, …, 1.0. An n of 0 gives an empty array.
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = (float)i / segmentNum;
            points[i - 1] = CalculateQuadraticBezierPoint(t, startPoint, controlPoint, endPoint);
        }
        return points;
    }
}
