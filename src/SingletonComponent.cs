/*
 * Keeps a static reference to the most recently awakened instance of a derived component, and
 * clears it when any instance is destroyed.
 */
using UnityEngine;
using brinenor.unity.extension;

public abstract class SingletonComponent<T> : BaseMonoBehaviour where T : class
{
  
  protected static T _instance;
  
  public static T Instance
  {
    get
    {
      return _instance;
    }
  }

  protected virtual void Awake()
  {
    _instance = this as T;
  }

  void OnDestroy()
  {
    _instance = null;
  }
}
