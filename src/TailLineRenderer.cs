using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws a trail behind this object on its LineRenderer from its last pointCount positions. While
/// the line is hidden the trail shrinks to the current position, so it starts fresh when shown.
/// </summary>
public class TailLineRenderer : MonoBehaviour
{
    public int pointCount = 10;

    LineRenderer line;
    List<Vector3> points = new List<Vector3>();

    void Awake()
    {
        line = GetComponent<LineRenderer>();
    }

    public void LateUpdate()
    {
        if (!line.enabled)
        {
            points.Clear();
        }
        points.Insert(0, transform.position);
        if (points.Count > pointCount)
        {
            points.RemoveAt(pointCount);
        }
        line.SetVertexCount(points.Count);
        for (int i = 0; i < points.Count; i++)
        {
            line.SetPosition(i, points[i]);
        }
    }
}
