using UnityEngine;

public class BezierUtils
{
    private static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2)
    {
        float num = 1f - t;
        float num2 = t * t;
        float num3 = num * num;
        Vector3 vector = num3 * p0;
        vector += 2f * num * t * p1;
        return vector + num2 * p2;
    }

    public static Vector3[] GetBezierList(Vector3 startPoint, Vector3 controlPoint, Vector3 endPoint, int segmentNum)
    {
        Vector3[] array = new Vector3[segmentNum];
        for (int i = 1; i <= segmentNum; i++)
        {
            float t = (float)i / segmentNum;
            Vector3 value = CalculateCubicBezierPoint(t, startPoint, controlPoint, endPoint);
            array[i - 1] = value;
        }
        return array;
    }
}
