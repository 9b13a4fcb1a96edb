using System;

/// <summary>
/// A row of TechConfig/#Car: where a car's trails sit, in game (x, z) and in the skin preview
/// (ui_x, ui_z).
/// </summary>
[Serializable]
public class CarBean
{
    public string ID;
    public double x;
    public double z;
    public double ui_x;
    public double ui_z;
}
