using System;
using UnityEngine;

/// <summary>
/// One piece of a decor or block layout: the pooled prefab name, its distance into the layout and
/// the local position, rotation and scale of its child.
/// </summary>
[Serializable]
public class DecorInfo
{
    public string name;
    public float distance;
    public Vector3 position;
    public Vector3 rotaion;
    public Vector3 scale = Vector3.one;
}
