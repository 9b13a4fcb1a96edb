using System;

/// <summary>
/// A row of TechConfig/#Tail: how many trails the tail draws (1 or 2) and their width in the skin
/// preview.
/// </summary>
[Serializable]
public class TailBean
{
    public string ID;
    public int count;
    public double ui_scale_x;
}
