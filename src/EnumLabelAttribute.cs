using UnityEngine;

/// <summary>
/// Inspector label for an enum field; order lists the enum values in the order they are offered.
/// </summary>
public class EnumLabelAttribute : PropertyAttribute
{
    public EnumLabelAttribute(string label, int[] order)
    {
    }
}
