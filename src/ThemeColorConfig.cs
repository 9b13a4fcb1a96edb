/*
 * Inspector-set palette for each colour theme covering sky, buildings, road and tails, with
 * getters that map a ColorState to the matching field. The tail getters treat any state other than
 * BLUE or RED as yellow, while the building getter falls back to blue.
 */
using UnityEngine;

public class ThemeColorConfig : SingletonComponent<ThemeColorConfig>
{
    public Vector3 skyBlue;
    public Vector3 skyYellow;
    public Vector3 skyRed;

    public Vector3 buildingBlue;
    public Vector3 buildingYellow;
    public Vector3 buildingRed;

    public Color roadBlue;
    public Color roadYellow;
    public Color roadRed;

    /// <summary>
    /// Start and end default to the same solid colour, so a tail shows no gradient until the
    /// inspector sets them apart.
    /// </summary>
    public Color tailBlueStart = Color.blue;
    public Color tailBlueEnd = Color.blue;
    public Color tailRedStart = Color.red;
    public Color tailRedEnd = Color.red;
    public Color tailYellowStart = Color.yellow;
    public Color tailYellowEnd = Color.yellow;

    /// <summary>
    /// These heavy variants are returned when isLight is false.
    /// </summary>
    public Color heavyTailBlueStart = Color.blue;
    public Color heavyTailBlueEnd = Color.blue;
    public Color heavyTailRedStart = Color.red;
    public Color heavyTailRedEnd = Color.red;
    public Color heavyTailYellowStart = Color.yellow;
    public Color heavyTailYellowEnd = Color.yellow;
    
    /// <summary>
    /// A separate set, read only by the GetUITail getters.
    /// </summary>
    public Color uiTailYellowStart = Color.yellow;
    public Color uiTailYellowEnd = Color.yellow;
    public Color uiTailRedStart = Color.red;
    public Color uiTailRedEnd = Color.red;
    public Color uiTailBlueStart = Color.blue;
    public Color uiTailBlueEnd = Color.blue;
    
    public Color GetUITailColorStart(ColorState color)
    {
        if (color == ColorState.BLUE)
            return uiTailBlueStart;

        if (color == ColorState.RED)
            return uiTailRedStart;

        return uiTailYellowStart;
    }

    public Color GetUITailColorEnd(ColorState color)
    {
        if (color == ColorState.BLUE)
            return uiTailBlueEnd;

        if (color == ColorState.RED)
            return uiTailRedEnd;

        return uiTailYellowEnd;
    }
    public Color GetTailColorStart(ColorState color, bool isLight)
    {
        // isLight picks the normal tail and false picks the heavy one; for example, RED with false
        // returns heavyTailRedStart.
        if (color == ColorState.BLUE)
            return isLight ? tailBlueStart : heavyTailBlueStart;

        if (color == ColorState.RED)
            return isLight ? tailRedStart : heavyTailRedStart;

        return isLight ? tailYellowStart : heavyTailYellowStart;
    }
    public Color GetTailColorEnd(ColorState color, bool isLight)
    {
        if (color == ColorState.BLUE)
            return isLight ? tailBlueEnd : heavyTailBlueEnd;

        if (color == ColorState.RED)
            return isLight ? tailRedEnd : heavyTailRedEnd;

        return isLight ? tailYellowEnd : heavyTailYellowEnd;
    }

    /// <summary>
    /// Returns a Vector3 field, not a Color. States outside the switch fall back to buildingBlue.
    /// </summary>
    public Vector3 GetBuildingColorScale(ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
                return buildingRed;
            case ColorState.YELLOW:
                return buildingYellow;
            case ColorState.BLUE:
                return buildingBlue;
        }

        return buildingBlue;
    }
}
