/*
 * Extension methods for int-valued dictionaries that count per key or keep a running minimum or
 * maximum per key.
 */
using System;
using System.Collections.Generic;

namespace player.Util
{
  
  public static class DictionaryHelper
  {
    /// <summary>
    /// A missing key is set to defaultValue, not to inc: PlusValue(k, 5) on an empty dictionary
    /// stores 1, and a second call makes it 6.
    /// </summary>
    public static void PlusValue<T>(this Dictionary<T,int> self, T key, int inc, int  defaultValue =1)
    {
      if (self.ContainsKey(key))
      {
        self[key] = self[key] + inc;
      }
      else
      {
        self[key] = defaultValue;
      }
    }

    public static void UpdateSmallerValue<T>(this Dictionary<T,int> self, T key, int newValue)
    {
      self.UpdateValue(key,newValue,(l,r) => r-l );
    }

    public static void UpdateGreaterValue<T>(this Dictionary<T,int> self, T key, int newValue)
    {
      self.UpdateValue(key,newValue,(l,r) => l-r );
    }

    /// <summary>
    /// Stores newValue when the key is new or comparison(old, new) is negative. For
    /// UpdateSmallerValue, r - l is negative when the new value is lower: old 7 and new 3 give -4,
    /// so 3 is kept.
    /// </summary>
    public static void UpdateValue<T>(this Dictionary<T,int> self, T key, int newValue, Comparison<int> comparison)
    {
      if (self.ContainsKey(key))
      {
        var lastWorstScore = self[key];
        if (comparison(lastWorstScore,newValue) < 0)
          self[key] = newValue;
      }
      else
      {
        self[key] = newValue;
      }
    }

  }
}
