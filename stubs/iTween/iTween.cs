// Stand-in for the iTween animation library: ScaleTo sets the scale the hashtable asks for at
// once, StopByName has nothing left to stop. EaseType names the curves the code picks.
using System.Collections;
using UnityEngine;

public class iTween
{
    public enum EaseType
    {
        easeOutElastic,
    }

    /// <summary>Sets the target's local scale from the "x", "y", "z" keys; the others are not used.</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        Vector3 scale = target.transform.localScale;
        if (args.Contains("x")) scale.x = System.Convert.ToSingle(args["x"]);
        if (args.Contains("y")) scale.y = System.Convert.ToSingle(args["y"]);
        if (args.Contains("z")) scale.z = System.Convert.ToSingle(args["z"]);
        target.transform.localScale = scale;
    }

    public static void StopByName(GameObject target, string name)
    {
    }
}
