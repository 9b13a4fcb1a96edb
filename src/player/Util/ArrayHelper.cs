using System.Collections.Generic;
using UnityEngine;

namespace player.Util{
  
  public static class ArrayHelper
  {
    /// <summary>
    /// Swaps each slot with a random index among the part not yet visited (Fisher-Yates), so
    /// every order is equally likely.
    /// </summary>
    public static void Shuffle<T>(this List<T> list)
    {
      for (int i = list.Count - 1; i >= 0; --i)
      {
        var next = Random.Range(0, i + 1);
        var temp = list[i];
        list[i] = list[next];
        list[next] = temp;
      }
    }
    
    public static void Shuffle<T>(this T[] arr)
    {
      for (int i = arr.Length - 1; i >= 0; --i)
      {
        var next = Random.Range(0, i + 1);
        var temp = arr[i];
        arr[i] = arr[next];
        arr[next] = temp;
      }
    }

    /// <summary>
    /// Throws on an empty list.
    /// </summary>
    public static T Last<T>(this List<T> list)
    {
      return list[list.Count - 1];
    }
  }
}
