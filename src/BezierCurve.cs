using UnityEngine;

/// <summary>
/// A path of cubic Bezier segments: Points holds the start, two control points and the end of the
/// first segment, then two control points and the end of each next one. Ending on the first point
/// makes a loop.
/// </summary>
public class BezierCurve : MonoBehaviour
{
    public Vector3[] Points;

    private const int SamplesPerSegment = 20;

    /// <summary>
    /// t runs over 0 to 1 of the whole curve, each segment taking an equal share.
    /// </summary>
    public Vector3 GetPointAt(float t)
    {
        int segments = (Points.Length - 1) / 3;
        t = Mathf.Clamp01(t) * segments;
        int i = System.Math.Min((int)t, segments - 1);
        t -= i;
        float u = 1 - t;
        return Points[3 * i] * (u * u * u) + Points[3 * i + 1] * (3 * u * u * t) + Points[3 * i + 2] * (3 * u * t * t) + Points[3 * i + 3] * (t * t * t);
    }

    /// <summary>
    /// The point the given distance along the curve, measured on samples; past the end it goes
    /// round again from the start.
    /// </summary>
    public Vector3 GetPointAtDistance(float distance)
    {
        int samples = SamplesPerSegment * ((Points.Length - 1) / 3);
        float[] lengths = new float[samples + 1];
        for (int i = 1; i <= samples; i++)
        {
            lengths[i] = lengths[i - 1] + Vector3.Distance(GetPointAt((i - 1f) / samples), GetPointAt((float)i / samples));
        }
        float total = lengths[samples];
        distance = ((distance % total) + total) % total;
        int segment = 1;
        while (segment < samples && lengths[segment] < distance)
        {
            segment++;
        }
        float along = (distance - lengths[segment - 1]) / (lengths[segment] - lengths[segment - 1]);
        return GetPointAt((segment - 1 + along) / samples);
    }
}
