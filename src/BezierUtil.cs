/*
 * Samples a Bezier curve of any degree at outputSegmentCount + 1 evenly spaced t values from 0 to
 * 1, using de Casteljau recursion.
 */
using UnityEngine;

public class BezierUtil
{
    public static Vector3[] GetBezier(Vector3[] controlPoints, int outputSegmentCount)
    {
        Vector3[] points = new Vector3[outputSegmentCount + 1];
        for (int i = 0; i <= outputSegmentCount; i++)
        {
            float t = (float)i / outputSegmentCount;
            points[i] = _GetBezierPoint(t, controlPoints, 0, controlPoints.Length);
        }
        return points;
    }

    private static Vector3 _GetBezierPoint(float t, Vector3[] controlPoints, int index, int count)
    {
        if (count == 1)
            return controlPoints[index];

        var P0 = _GetBezierPoint(t, controlPoints, index, count - 1);
        var P1 = _GetBezierPoint(t, controlPoints, index + 1, count - 1);
        // Only x and y are blended, so z of every result point is 0.
        return new Vector3((1 - t) * P0.x + t * P1.x, (1 - t) * P0.y + t * P1.y);
    }
}
