/*
 * Copies public field values from one object to another by matching field names.
 */
using System.Reflection;

namespace player.Util{
  
  public static class ReflectionHelper
  {
    /// <summary>
    /// Every public field of the origin whose name also appears among the target's public fields is
    /// copied; SetValue throws if the value does not fit the target field's type.
    /// </summary>
    public static void CopyFieldsValue(this object origin, object target)
    {
      var fieldInfos = target.GetType().GetFields();
      var originFields = origin.GetType().GetFields();
      for (int i = 0; i < originFields.Length; ++i)
      {
        for (int j = 0; j < fieldInfos.Length; ++j)
        {
          if (originFields[i].Name == fieldInfos[j].Name)
          {
            fieldInfos[j].SetValue(target, originFields[i].GetValue(origin));
          }
        }
      }
    }
  }
}
