using UnityEngine;

/// <summary>
/// An older road description: a polyline of local points; z is the distance along it. Used only
/// by LevelSection's "Update Road" menu to work out item positions.
/// </summary>
public class SplineRoad : MonoBehaviour
{
    public Vector3[] points = new Vector3[0];

    public Vector3 GetPosition(float z)
    {
        int i = GetSegment(ref z);
        return transform.TransformPoint(Vector3.Lerp(points[i], points[i + 1], z / Vector3.Distance(points[i], points[i + 1])));
    }

    public Vector3 GetDirection(float z)
    {
        int i = GetSegment(ref z);
        return (transform.TransformPoint(points[i + 1]) - transform.TransformPoint(points[i])).normalized;
    }

    /// <summary>
    /// The segment holding distance z; z is left as the distance into that segment.
    /// </summary>
    int GetSegment(ref float z)
    {
        int i = 0;
        while (i < points.Length - 2 && z > Vector3.Distance(points[i], points[i + 1]))
        {
            z -= Vector3.Distance(points[i], points[i + 1]);
            ++i;
        }
        return i;
    }
}
