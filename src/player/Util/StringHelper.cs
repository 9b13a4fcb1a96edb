/*
 * Splits a string on one separator character into trimmed integers, floats or strings.
 */
using UnityEngine;

namespace player.Util{
  public static class StringHelper 
  {
    /// <summary>
    /// A token that fails to parse is logged and left as 0, so "1,x,3" gives {1, 0, 3}. The array
    /// length always equals the number of tokens, and an empty string gives one token, which
    /// becomes 0.
    /// </summary>
    public static int[] Split2IntegerArray(this string str,  char separater)
    {
      var sp = str.Split(separater);
      var re = new int[sp.Length];
      for (int i = 0; i < sp.Length; ++i)
      {
        try
        {
          re[i] = int.Parse(sp[i].Trim());
        }
        catch (System.Exception)
        {
          Debug.LogError(string.Format("Split2IntegerArray error : {0}", sp[i]));
        }
      }
      return re;
    }
    
    public static float[] Split2FloatArray(this string str, char separater)
    {
      var sp = str.Split(separater);
      var re = new float[sp.Length];
      for (int i = 0; i < sp.Length; ++i)
      {
        // Any bad token throws here, unlike the integer version. Dot decimals, whatever the locale.
        re[i] = float.Parse(sp[i].Trim(), System.Globalization.CultureInfo.InvariantCulture);
      }
      return re;
    }
    
    /// <summary>
    /// Each token in the split array is trimmed in place; empty tokens stay as empty strings.
    /// </summary>
    public static string[] Split2StringTrim(this string str, char separater)
    {
      var sp = str.Split(separater);
      for (int i = 0; i < sp.Length; ++i)
      {
        sp[i] = sp[i].Trim();
      }
      return sp;
    }
  }
}
