/*
 * Extension and static helpers for finding, creating and removing GameObjects and components in
 * Unity scenes. Component access mostly follows get-or-add: return the existing component,
 * otherwise add one. Path lookups first try Transform.Find with a relative path, and FindComponent
 * falls back to a depth-first name search through FindChildRecursive. Other helpers build full
 * hierarchy paths, look objects up by such paths, cache found objects in a caller-supplied list,
 * and schedule delayed destruction on the shared async Handler.
 */
using System;
using UnityEngine;
using jalriNor.Devs;
using jalriNor.Unity.GameObjects;

namespace jalriNor.Unity.GameObjects
{
  public static class GameObjectTransformExtensions
  {
    /// <summary>
    /// Enables or disables every Renderer on the object and on its active descendants; the objects
    /// themselves keep their active state.
    /// </summary>
    public static void SetRenderEnable(this GameObject go, bool enable)
    {
      var renders = go.GetComponentsInChildren<Renderer>();
      foreach (var render in renders)
      {
        render.enabled = enable;
      }
    }
    
    public static Component GetComponentOrNew(this GameObject gameObject, string typeName)
    {
      Component c = gameObject.GetComponent(typeName);
      if ( c == null)
        c = gameObject.AddComponent(typeName);
      return c;
    }
    
    public static Component GetComponentOrNew(this GameObject gameObject, System.Type type)
    { 
      Component c = gameObject.GetComponent(type);
      if ( c == null)
        c = gameObject.AddComponent(type);
      return c;
    }
    public static T FindComponent<T>(this GameObject obj, string path) where T : Component
    {
      
      return obj.transform.FindComponent<T>(path);
    }
    
    /// <summary>
    /// The direct path is tried first. If it fails, the name is searched depth first at any depth,
    /// so a bare name can match a deeply nested child. Returns null when nothing matches or the
    /// found child has no T.
    /// </summary>
    public static T FindComponent<T>(this Transform transform,string path) where T : Component
    {
      var child = transform.Find(path);
      if(child == null)
        child = transform.FindChildRecursive(path);
      
      if(child == null)
        return null;
      return child.GetComponent<T>();
    }
    
    /// <summary>
    /// Unlike FindComponent, only the direct path is tried, and a missing child gives null instead
    /// of a new object.
    /// </summary>
    public static T FindOrNewComponent<T>(this Transform t, string path) where T : Component
    {
      Transform child = t.Find(path);
      if(child == null)
        return null;
      return child.gameObject.GetComponentOrNew<T>();
    }
    
    public static T AddComponentInChild<T>(this Transform transform, string path) where T : Component
    {
      var child = transform.Find(path);
      if(child != null)
      {
        return NGUITools.AddMissingComponent<T>(child.gameObject);
      }
      return null;
    }
    

    /// <summary>
    /// Destroy takes effect after the current frame's update, so GetComponent can still return the
    /// component during this frame.
    /// </summary>
    public static void RemoveComponent<T>(this GameObject gameObject) where T : UnityEngine.Component
    {
      T component = gameObject.GetComponent<T>();
      if (component != null)
        UnityEngine.Object.Destroy(component);
    }
    
    /// <summary>
    /// Removes the component at once, within this call.
    /// </summary>
    public static void RemoveComponentImmediate<T>(this GameObject gameObject) where T : UnityEngine.Component
    {
      T component = gameObject.GetComponent<T>();
      if (component != null)
        UnityEngine.Object.DestroyImmediate(component);
    }
    

    public static T GetComponentOrNew<T>(this GameObject gameObject) where T : UnityEngine.Component
    {
      T component = gameObject.GetComponent<T>();
      if (component == null)
        component = gameObject.AddComponent<T>();
      return component;
    }
    
    public static T GetComponentOrNew<T>(this Transform transform) where T : UnityEngine.Component
    {
      T component = transform.GetComponent<T>();
      if (component == null)
        component = transform.gameObject.AddComponent<T>();
      return component;
    }
    
    /// <summary>
    /// A non-null gameObject is returned as it is. Otherwise an active scene object with this name
    /// is looked up, and a new empty root object is created if none is found.
    /// </summary>
    public static GameObject FindOrNew(string name, GameObject gameObject)
    {
      if(gameObject == null)
        gameObject = GameObject.Find(name);
      if (gameObject == null)
      {
        gameObject = new GameObject(name);
      }
      return gameObject;
    }
    
    /// <summary>
    /// The new object is named name, not path, and placed directly under parent, so a later call
    /// finds it again only when name equals path.
    /// </summary>
    public static GameObject FindOrNew(string name,string path,GameObject parent)
    {
      GameObject gameObject = null;
      if (parent.transform.Find(path) == null)
      {
        gameObject = new GameObject(name);
        gameObject.transform.parent = parent.transform;
      }
      else
      {
        gameObject = parent.transform.Find(path).gameObject;
      }
      return gameObject;
    }
    
    /// <summary>
    /// The null argument binds to the two-parameter overload, so an active scene object with this
    /// name is looked up, or created if none is found.
    /// </summary>
    public static GameObject FindOrNew(string name)
    {
      return FindOrNew(name,null);
    }
    
    /// <summary>
    /// Returns the first list entry with this name, skipping null or destroyed entries and logging
    /// any exception. Otherwise it searches the scene and appends the result to the list, null
    /// included.
    /// </summary>
    public static GameObject GetGameObject(string name, System.Collections.Generic.List<GameObject> list)
    {
      
      GameObject found = null;
      foreach (var item in list)
      {
        try
        {
          if (item == null || string.IsNullOrEmpty(item.name))
            continue;
          if (item.name.Equals(name))
          {
            found = item;
            return found;
          }
        }
        catch (Exception e)
        {
          Logger.E(e);
        }
      }
      if (found == null)
      {
        found = GameObject.Find(name);
        list.Add(found);
      }

      return found;
    }

    /// <summary>
    /// Walks up to the root and prepends each ancestor's name: child C of B under root A gives
    /// "A/B/C".
    /// </summary>
    public static string GetFullPath(this UnityEngine.GameObject go)
    {
      String objPath = go.name;
      while (go.transform.parent != null)
      {
        go = go.transform.parent.gameObject;
        objPath = go.name + "/" + objPath;
      }

      return objPath;
    }
    
    /// <summary>
    /// The first segment is looked up with GameObject.Find, and the rest as a path under it;
    /// "A/B/C" finds A and then B/C below A. A missing part gives null.
    /// </summary>
    public static GameObject FindByPath(string path)
    {
      // With no slash there is one segment and only GameObject.Find is used; it finds active
      // objects only, so an inactive first segment gives null.
      var names = path.Split('/');
      GameObject go = GameObject.Find(names[0]);
      if (names.Length > 1 && go != null)
      {
        string childPath = path.Substring(names[0].Length+1);
        var child = go.transform.Find(childPath);
        go = child != null ? child.gameObject : null;
      }

      return go;
    }

    /// <summary>
    /// The null check runs when the delay fires, so an object destroyed in the meantime is skipped.
    /// </summary>
    public static void DestroyDelay(this GameObject go, float delay)
    {

      Song.Unity.SingletonScript<Song.Async.Handler>.Instance.HandleDelay(_ => {
        if (go != null)
          GameObject.Destroy(go);
      },delay);

    }
    
    /// <summary>
    /// Scale is left untouched.
    /// </summary>
    public static void ZeroLocalPosRot(this Transform t)
    {
      t.localEulerAngles = Vector3.zero;
      t.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// This method returns the first child with the given name,
    /// searching the parent's hierarchy depth first
    /// </summary>
    /// <param name='goParent'>
    /// GameObject parent
    /// </param> 
    /// <param name='childName'>
    /// String child name
    /// </param>
    public static Transform FindChildRecursive(this GameObject goParent, string childName)
    {
      return goParent.transform.FindChildRecursive(childName);
    }
    
    /// <summary>
    /// At each level the direct children are checked first; the search then goes fully into each
    /// child's subtree in order. So a deep match under the first child wins over a grandchild under
    /// the second.
    /// </summary>
    public static Transform FindChildRecursive(this Transform parent, string childName)
    {
      var result = parent.Find(childName);
      if (result != null)
        return result;
      
      for (int i = 0; i < parent.childCount; i++)
      {
        result = parent.GetChild(i).FindChildRecursive(childName);
        if (result != null)
          return result;
      }
      return result;
    }
  }
}
