/*
 * Static helpers that turn game enums into asset names and evaluate curves. Most name lookups
 * switch on ColorState or WordState and return string.Empty for values they don't map.
 * GetBarrierName, GetChangeName and GetChangeEffectName also read DoodlePlatform.isTestA(), and
 * GetBarrierName reads GameContext's barrier_object, so their results follow that runtime state.
 * The color checks treat each normal color and its special variant as one family. The curve
 * helpers evaluate Bezier curves and their derivatives in Bernstein form, and uniform Catmull-Rom
 * segments.
 */
using System;
using UnityEngine;
using jalriNor.Cs;
using jalriNor.Excel;

public static class Utils
{
    /// <summary>
    /// Offsets pos sideways: Cross(dir, up) is horizontal and perpendicular to dir, so dir (0,0,1)
    /// with delta 2 gives pos + (-2,0,0). A dir parallel to up has a zero cross product, which
    /// normalizes to zero, so pos comes back unchanged.
    /// </summary>
    public static Vector3 GetPos(Vector3 pos, Vector3 dir, float delta)
    {
        Vector3 dir2 = Vector3.Cross(dir, Vector3.up).normalized;
        return pos + dir2 * delta;
    }

    /// <summary>
    /// Maps each WordState to its picture name; unmapped values give string.Empty.
    /// </summary>
    public static string GetWordPicNo(WordState wordState)
    {
        switch (wordState)
        {
            case WordState.SPANNER:
                {
                    return "banshou";
                }
            case WordState.HAMMER:
                {
                    return "chuizi";
                }
            case WordState.TOOLKIT:
                {
                    return "gongjuxiang";
                }
            case WordState.SCREW:
                {
                    return "luosi";
                }
            case WordState.SCREWDRIVER:
                {
                    return "luosidao";
                }
            case WordState.NUT:
                {
                    return "niu";
                }
            case WordState.SPRAY:
                {
                    return "penqi";
                }
            case WordState.BOX:
                {
                    return "xiangzi";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Appends "_s" to the GetWordPicNo name, so an unmapped word yields just "_s" rather than an
    /// empty string.
    /// </summary>
    public static string GetWordPicYes(WordState wordState)
    {
        string no = GetWordPicNo(wordState);
        return no + "_s";
    }

    /// <summary>
    /// Extension on ColorState. Only the three normal colors have a gas name; special colors and
    /// any other value give string.Empty.
    /// </summary>
    public static string GetGasName(this ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
                {
                    return "redGas";
                }
            case ColorState.BLUE:
                {
                    return "blueGas";
                }
            case ColorState.YELLOW:
                {
                    return "yellowGas";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }


    /// <summary>
    /// Picks the barrier name from the color, barrier_object and isTestA(). For normal colors, type
    /// 0 gives the plain name when isTestA() is true and the _candy name otherwise, and any other
    /// type gives _penqi. Special colors use a different test: _cake only when isTestA() is false
    /// and type is not 1, else the plain name. So with type 2 and isTestA() false, RED gives
    /// redBarrier_penqi but RED_SPECIAL gives redBarrierSpecial_cake.
    /// </summary>
    public static string GetBarrierName(ColorState colorState)
    {
        var type = Singleton<GameContext>.Instance.barrier_object;
        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    if (type == 0)
                    {
                        if(DoodlePlatform.isTestA())
                        {
                            return "yellowBarrier";
                        }
                        else
                        {
                            return "yellowBarrier_candy";
                        }
                        
                    }
                    else
                    {
                        return "yellowBarrier_penqi";
                    }
                    
                }
            case ColorState.RED:
                {
                    if (type == 0)
                    {
                        if (DoodlePlatform.isTestA())
                        {
                            return "redBarrier";
                        }
                        else
                        {
                            return "redBarrier_candy";
                        }
                    }
                    else
                    {
                        return "redBarrier_penqi";
                    }
                
                    }
            case ColorState.BLUE:
                {

                    if (type == 0)
                    {
                        if (DoodlePlatform.isTestA())
                        {
                            return "blueBarrier";
                        }
                        else
                        {
                            return "blueBarrier_candy";
                        }
                            
                    }
                    else
                    {
                        return "blueBarrier_penqi";
                    }
                }
            case ColorState.YELLOW_SPECIAL:
                {
                    if(!DoodlePlatform.isTestA() &&(type!=1))
                    {
                        return "yellowBarrierSpecial_cake";
                    }
                    else
                    {
                        return "yellowBarrierSpecial";
                    }
                }
            case ColorState.RED_SPECIAL:
                {
                    if (!DoodlePlatform.isTestA() && (type != 1))
                    {
                        return "redBarrierSpecial_cake";
                    }
                    else
                    {
                        return "redBarrierSpecial";
                    }
                }
            case ColorState.BLUE_SPECIAL:
                {
                    if (!DoodlePlatform.isTestA() && (type != 1))
                    {
                        return "blueBarrierSpecial_cake";
                    }
                    else
                    {
                        return "blueBarrierSpecial";
                    }
                }
            // An empty score barrier has one name whatever the type or platform.
            case ColorState.SCORE_EMPTY:
                {
                    return "EmptyBarrier";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
    /// <summary>
    /// Builds a color prefix plus a word, so RED and HAMMER give redHammer. BLUE uses the green
    /// prefix. An unmapped word still returns the bare prefix, while an unmapped color returns
    /// string.Empty whatever the word.
    /// </summary>
    public static string GetWordName(ColorState colorState, WordState wordState)
    {
        string wordName;
        switch (wordState)
        {
            case WordState.SPANNER:
                wordName = "Spanner";
                break;
            case WordState.HAMMER:
                wordName = "Hammer";
                break;
            case WordState.TOOLKIT:
                wordName = "Toolkit";
                break;
            case WordState.SCREW:
                wordName = "Screw";
                break;
            case WordState.SCREWDRIVER:
                wordName = "Screwdriver";
                break;
            case WordState.NUT:
                wordName = "Nut";
                break;
            case WordState.SPRAY:
                wordName = "Spray";
                break;
            case WordState.BOX:
                wordName = "Box";
                break;
            default:
                wordName = string.Empty;
                break;
        }
        switch (colorState)
        {
            case ColorState.RED:
                return "red" + wordName;
            case ColorState.YELLOW:
                return "yellow" + wordName;
            case ColorState.BLUE:
                return "green" + wordName;
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Appends suffixes in a fixed order, 4 for L4 lanes and then _new when isTestA() is false, so
    /// RED on an L4 lane gives redChange4_new. Unmapped colors return string.Empty before any
    /// suffix is added.
    /// </summary>
    public static string GetChangeName(ColorState colorState, LevelSection.LaneType type)
    {
        var name = string.Empty;
        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    name = "yellowChange";
                    break;
                    
                }
            case ColorState.RED:
                {
                    name = "redChange";
                    break;
                    
                }
            case ColorState.BLUE:
                {
                    name = "greenChange";
                    break;
                    
                }
            default:
                {
                    return string.Empty;
                }
        }

        if(type==LevelSection.LaneType.L4)
        {
            name += "4";
        }

        if(!DoodlePlatform.isTestA())
        {
            name += "_new";
        }

        return name;
    }
    /// <summary>
    /// isDouble picks the Double name over the Short one; BLUE again maps to green names.
    /// </summary>
    public static string GetShortChangeName(ColorState colorState, bool isDouble)
    {

        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    return isDouble ? "yellowChangeDouble" : "yellowChangeShort";
                }
            case ColorState.RED:
                {
                    return isDouble ? "redChangeDouble" : "redChangeShort";
                }
            case ColorState.BLUE:
                {
                    return isDouble ? "greenChangeDouble" : "greenChangeShort";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
    /// <summary>
    /// Fixed names that take no arguments, so they do not vary with color or platform.
    /// </summary>
    public static string GetRoadName()
    {
        return "road";
    }
    public static string GetSceneName()
    {
        return "scene";
    }

    public static string GetSpeedUp()
    {
        return "speedUp";
    }

    /// <summary>
    /// Uses the same color mapping as the change names: BLUE gives greenCar, and special colors
    /// give string.Empty.
    /// </summary>
    public static string GetCarName(ColorState colorState)
    {
        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    return "yellowCar";
                }
            case ColorState.RED:
                {
                    return "redCar";
                }
            case ColorState.BLUE:
                {
                    return "greenCar";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }
    /// <summary>
    /// Returns the CarConfig path field for the color; other colors return string.Empty without
    /// reading carConfig.
    /// </summary>
    public static string GetCarPath(ColorState colorState, CarConfig carConfig)
    {

        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    return carConfig.pathYellow;
                }
            case ColorState.RED:
                {
                    return carConfig.pathRed;
                }
            case ColorState.BLUE:
                {
                    return carConfig.pathGreen;
                }
            default:
                {
                    return string.Empty;
                }
        }
    }


    public static string GetTailName()
    {
        return "tail";
    }

    public static string GetLevelSpeedName()
    {
        return "levelSpeed";
    }

    public static string GetLevelSpeedPath()
    {
        return "Prefabs/Other/LevelSpeed";
    }

    public static string GetLevelEndName()
    {
        return "levelEnd";
    }

    public static string GetLevelEndPath()
    {
        return "Prefabs/Other/LevelEnd";
    }

    public static string GetIcon(string id)
    {
        return "che_3";
       
    }


    /// <summary>
    /// Each special color shares the effect name of its normal color; SCORE_EMPTY and other values
    /// give string.Empty.
    /// </summary>
    public static string GetEffectName(ColorState colorState)
    {
        switch (colorState)
        {
            case ColorState.YELLOW:
                {
                    return "lizi_zhuangji_huang";
                }
            case ColorState.RED:
                {
                    return "lizi_zhuangji_hong";
                }
            case ColorState.BLUE:
                {
                    return "lizi_zhuangji_lan";
                }
            case ColorState.YELLOW_SPECIAL:
                {
                    return "lizi_zhuangji_huang";
                }
            case ColorState.RED_SPECIAL:
                {
                    return "lizi_zhuangji_hong";
                }
            case ColorState.BLUE_SPECIAL:
                {
                    return "lizi_zhuangji_lan";
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// Appends _new to the base effect name when isTestA() is false, as GetChangeName does; only
    /// the three normal colors are mapped.
    /// </summary>
    public static string GetChangeEffectName(ColorState colorState)
    {
        switch (colorState)
        {
            case ColorState.RED:
                {
                    if (DoodlePlatform.isTestA())
                    {
                        return "lizi_change_hong";
                    }
                    else
                    {
                        return "lizi_change_hong_new";
                    }
                }
            case ColorState.YELLOW:
                {
                    if (DoodlePlatform.isTestA())
                    {
                        return "lizi_change_huang";
                    }
                    else
                    {
                        return "lizi_change_huang_new";
                    }
                }
            case ColorState.BLUE:
                {
                    if (DoodlePlatform.isTestA())
                    {
                        return "lizi_change_lan";
                    }
                    else
                    {
                        return "lizi_change_lan_new";
                    }
                }
            default:
                {
                    return string.Empty;
                }
        }
    }

    /// <summary>
    /// True when both values are in the same color family, counting a normal color and its special
    /// variant as one, so RED with RED_SPECIAL is true. A SCORE_EMPTY barrier matches any color,
    /// but a SCORE_EMPTY colorState matches only a SCORE_EMPTY barrier.
    /// </summary>
    public static bool IsSameColor(this ColorState colorState,ColorState barrier)
    {
       
        if(barrier==ColorState.SCORE_EMPTY)
        {
            return true;
        }

        if (colorState == ColorState.BLUE || colorState == ColorState.BLUE_SPECIAL)
        {
            if(barrier == ColorState.BLUE|| barrier == ColorState.BLUE_SPECIAL)
            {
                return true;
            }
        }

        if (colorState == ColorState.RED || colorState == ColorState.RED_SPECIAL)
        {
            if (barrier == ColorState.RED || barrier == ColorState.RED_SPECIAL)
            {
                return true;
            }
        }

        if (colorState == ColorState.YELLOW || colorState == ColorState.YELLOW_SPECIAL)
        {
            if (barrier == ColorState.YELLOW || barrier == ColorState.YELLOW_SPECIAL)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// True only for a normal color meeting the special barrier of its own family. RED_SPECIAL
    /// against RED_SPECIAL gives false, and so does RED against RED.
    /// </summary>
    public static bool IsSpecialBarrier(ColorState colorState, ColorState barrier)
    {
        if (colorState == ColorState.BLUE && barrier == ColorState.BLUE_SPECIAL)
        {
            return true;
        }

        if (colorState == ColorState.RED && barrier == ColorState.RED_SPECIAL)
        {
            return true;
        }

        if (colorState == ColorState.YELLOW && barrier == ColorState.YELLOW_SPECIAL)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Only the three special values count and IsNormalColor covers only the three plain ones, so
    /// SCORE_EMPTY is neither.
    /// </summary>
    public static bool IsSpecialColor(this ColorState color)
    {
        switch(color)
        {
            case ColorState.RED_SPECIAL:
            case ColorState.YELLOW_SPECIAL:
            case ColorState.BLUE_SPECIAL:
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }

    public static bool IsNormalColor(this ColorState color)
    {
        switch (color)
        {
            case ColorState.RED:
            case ColorState.YELLOW:
            case ColorState.BLUE:
                {
                    return true;
                }
            default:
                {
                    return false;
                }
        }
    }

    /// <summary>
    /// 静态方法,用以计算出某一贝塞尔曲线上点的坐标
    /// </summary>
    /// <param name="a">开始点坐标</param>
    /// <param name="b">第一控制点坐标</param>
    /// <param name="c">第二控制点坐标</param>
    /// <param name="d">第三控制点坐标</param>
    /// <param name="e">终点坐标</param>
    /// <param name="t">取值[0,1]</param>
    /// <returns></returns>
    public static Vector3 GetBezierat(Vector3 a, Vector3 b, Vector3 c, Vector3 d, Vector3 e, float t)
    {
        // Quartic Bezier in Bernstein form with weights 1, 4, 6, 4, 1. t = 0 returns a, t = 1
        // returns e, and t = 0.5 weights the points 1/16, 4/16, 6/16, 4/16 and 1/16. Each Math.Pow
        // runs in double and is cast back to float.
        return (float)(Math.Pow(1 - t, 4)) * a + 4 * (float)(Math.Pow(1 - t, 3)) * t * b + 6 * (float)(Math.Pow(1 - t, 2)) * (float)(Math.Pow(t, 2)) * c + 4 * (1 - t) * (float)(Math.Pow(t, 3)) * d + (float)(Math.Pow(t, 4)) * e;
    }

    /// <summary>
    /// Derivative of the same quartic for one coordinate, divided by length. Because the division
    /// is in double, a zero length gives infinity or NaN rather than an exception.
    /// </summary>
    public static double GetBezieratTangent(float a, float b, float c, float d, float e, float t, float length)
    {
        return (-4 * a * Math.Pow((1 - t), 3) + 4 * b * (Math.Pow((1 - t), 3) - 3 * t * Math.Pow((1 - t), 2)) + 6 * c * (2 * t * Math.Pow((1 - t), 2) - 2 * (1 - t) * Math.Pow(t, 2)) + 4 * d * (3 * (1 - t) * Math.Pow(t, 2) - Math.Pow(t, 3)) + 4 * e * Math.Pow(t, 3)) / length;
    }

    /// <summary>
    /// Degree-9 Bezier over ten control values with binomial weights 1, 9, 36, 84, 126, 126, 84,
    /// 36, 9, 1; it returns p0 at t = 0 and p9 at t = 1.
    /// </summary>
    public static double Get10Bezierat(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9, float t)
    {
        return Math.Pow((1 - t), 9) * p0 + 9 * Math.Pow((1 - t), 8) * t * p1 + 36 * Math.Pow((1 - t), 7) * Math.Pow(t, 2) * p2 + 84 * Math.Pow((1 - t), 6) * Math.Pow(t, 3) * p3 +
               126 * Math.Pow((1 - t), 5) * Math.Pow(t, 4) * p4 + 126 * Math.Pow((1 - t), 4) * Math.Pow(t, 5) * p5 + 84 * Math.Pow((1 - t), 3) * Math.Pow(t, 6) * p6
                 + 36 * Math.Pow((1 - t), 2) * Math.Pow(t, 7) * p7 + 9 * Math.Pow((1 - t), 1) * Math.Pow(t, 8) * p8 + Math.Pow(t, 9) * p9;
    }

    /// <summary>
    /// Term-by-term derivative of Get10Bezierat divided by length; at t = 0 it reduces to 9 * (p1 -
    /// p0) / length.
    /// </summary>
    public static double Get10BezieratTangent(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9, float t, float length)
    {
        return (-9 * p0 * Math.Pow(1 - t, 8) + 9 * p1 * (Math.Pow(1 - t, 8) - 8 * t * Math.Pow(1 - t, 7)) + 36 * p2 * (2 * t * Math.Pow(1 - t, 7) - 7 * Math.Pow(1 - t, 6) * Math.Pow(t, 2)) +
                84 * p3 * (3 * Math.Pow(1 - t, 6) * Math.Pow(t, 2) - 6 * Math.Pow(1 - t, 5) * Math.Pow(t, 3)) + 126 * p4 * (4 * Math.Pow(1 - t, 5) * Math.Pow(t, 3) - 5 * Math.Pow(1 - t, 4) * Math.Pow(t, 4))
                + 126 * p5 * (5 * Math.Pow(1 - t, 4) * Math.Pow(t, 4) - 4 * Math.Pow(1 - t, 3) * Math.Pow(t, 5)) + 84 * p6 * (6 * Math.Pow(1 - t, 3) * Math.Pow(t, 5) - 3 * Math.Pow(1 - t, 2) * Math.Pow(t, 6))
                + 36 * p7 * (7 * Math.Pow(1 - t, 2) * Math.Pow(t, 6) - 2 * (1 - t) * Math.Pow(t, 7)) + 9 * p8 * (8 * (1 - t) * Math.Pow(t, 7) - Math.Pow(t, 8)) + 9 * p9 * Math.Pow(t, 8)) / length;
    }

    /// <summary>
    /// Degree-7 Bezier over eight control values with weights 1, 7, 21, 35, 35, 21, 7, 1; it
    /// returns p0 at t = 0 and p7 at t = 1.
    /// </summary>
    public static double Get8Bezierat(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float t)
    {
        return Math.Pow((1 - t), 7) * p0 + 7 * Math.Pow((1 - t), 6) * t * p1 + 21 * Math.Pow((1 - t), 5) * Math.Pow(t, 2) * p2 + 35 * Math.Pow((1 - t), 4) * Math.Pow(t, 3) * p3 +
               35 * Math.Pow((1 - t), 3) * Math.Pow(t, 4) * p4 + 21 * Math.Pow((1 - t), 2) * Math.Pow(t, 5) * p5 + 7 * (1 - t) * Math.Pow(t, 6) * p6 + Math.Pow(t, 7) * p7;
    }

    /// <summary>
    /// Derivative of Get8Bezierat divided by length; at t = 1 it reduces to 7 * (p7 - p6) / length.
    /// </summary>
    public static double Get8BezieratTangent(float p0, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float t, float length)
    {
        return (-7 * p0 * Math.Pow(1 - t, 6) + 7 * p1 * (Math.Pow(1 - t, 6) - 6 * Math.Pow(1 - t, 5) * t) + 21 * p2 * (2 * Math.Pow(1 - t, 5) * t - 5 * Math.Pow(1 - t, 4) * Math.Pow(t, 2)) +
                35 * p3 * (3 * Math.Pow(1 - t, 4) * Math.Pow(t, 2) - 4 * Math.Pow(1 - t, 3) * Math.Pow(t, 3)) + 35 * p4 * (4 * Math.Pow(1 - t, 3) * Math.Pow(t, 3) - 3 * Math.Pow(1 - t, 2) * Math.Pow(t, 4)) +
                21 * p5 * (5 * Math.Pow(1 - t, 2) * Math.Pow(t, 4) - 2 * (1 - t) * Math.Pow(t, 5)) + 7 * p6 * (6 * (1 - t) * Math.Pow(t, 5) - Math.Pow(t, 6)) + 7 * p7 * Math.Pow(t, 6)) / length;
    }

    /// <summary>
    /// Uniform Catmull-Rom segment with s = 0.5, written as d t^3 + c t^2 + b t + a. It passes
    /// through p1 at t = 0 and p2 at t = 1, while p0 and p3 only shape the tangents.
    /// </summary>
    public static Vector3 CatmullRomPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
    {
        const float s = 0.5f; //s参数
        //插值公式s * (2 * P1 + (-P0 + P2) * t + (2 * P0  - 5 * P1 + P2 * 4 - P3) * t * t + (-P0 + P1 * 3 - P2 * 3 + P3) * t * t * t);
        Vector3 a = p1;
        Vector3 b = (p2 - p0) * s;
        // Collecting terms with s = 0.5 gives c = 0.5 * (2p0 - 5p1 + 4p2 - p3), the t^2 term of
        // the formula above.
        Vector3 c = ((p2 - p1) * 3 - (p3 - p1) * s - (p2 - p0) * 2 * s);
        Vector3 d = ((p2 - p1) * -2 + (p3 - p1) * s + (p2 - p0) * s);
        Vector3 res = d * t * t * t + c * t * t + b * t + a;
        return res;
    }

    /// <summary>
    /// Scalar form of CatmullRomPoint. For p = 0, 0, 1, 1 the coefficients are a 0, b 0.5, c 1.5, d
    /// -1, so t = 0.5 gives 0.5.
    /// </summary>
    public static float CatmullRomValue(float p0, float p1, float p2, float p3, float t)
    {
        const float s = 0.5f; //s参数
        float a = p1;
        float b = (p2 - p0) * s;
        float c = ((p2 - p1) * 3 - (p3 - p1) * s - (p2 - p0) * 2 * s);
        float d = ((p2 - p1) * -2 + (p3 - p1) * s + (p2 - p0) * s);
        float res = d * t * t * t + c * t * t + b * t + a;
        return res;
    }

    /// <summary>
    /// Central difference of CatmullRomValue with step 0.01. It returns 0 for t below 0.02 or above
    /// 0.98, so the samples stay inside the segment. For p = 0, 0, 1, 1 at t = 0.5 it gives about
    /// 1.25, the exact slope there.
    /// </summary>
    public static float CatmullRomTangent(float p0, float p1, float p2, float p3, float t)
    {
        if (t < 0.02 || t > 0.98)
        {
            return 0;
        }
        return (CatmullRomValue(p0, p1, p2, p3, t + .01f) - CatmullRomValue(p0, p1, p2, p3, t - .01f)) / 0.02f;
    }
}
