/*
 * Random selection helpers that pick an index with probability proportional to integer weights, or
 * a random point inside an axis-aligned rectangle.
 */
using UnityEngine;

namespace player.Util{
  
  public class RandomHelper
  {
    public RandomHelper()
    {
    }

    /// <summary>
    /// Draws r in [0, sum) and returns the first index whose running sum exceeds r. With weights
    /// {1, 3}, r 0 gives index 0 and r 1 to 3 give index 1, so index 1 comes up three times in
    /// four.
    /// </summary>
    public static int RandomWeights(int[] weights)
    {
      int sumWeight = 0;
      for (int i = 0; i < weights.Length;++i)
      {
        sumWeight += weights[i];
      }

      int r = Random.Range(0, sumWeight);
      int accWeight = 0;
      for (int i = 0; i < weights.Length; ++i)
      {
        accWeight += weights[i];
        if (accWeight > r)
        {
          return i;
        }
      }
      return weights.Length - 1;
    }

    public static Vector2 Range2D(Vector2 bottomLeft, Vector2 upperRight)
    {
      return new Vector2(Random.Range(bottomLeft.x, upperRight.x), Random.Range(bottomLeft.y, upperRight.y));
    }
    
    public struct Result<T>
    {
      public T value;
      public int index;

      public Result(T value, int index)
      {
        this.value = value;
        this.index = index;
      }
    }
  }
}
