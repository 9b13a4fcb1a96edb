// Stand-in for UnityEngine.GameObject and SendMessageOptions (Unity engine): active state, tags,
// layers, components, Find, messages, and the placeholder rule for authored content that is not here.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_DontDestroy;
        /// <summary>A prefab asset loaded from Resources: not in the scene, never awake.</summary>
        internal bool m_IsAsset;
        Transform m_Transform;

        /// <summary>
        /// Stands for authored content: a missing child looked up by name and a missing concrete
        /// component asked of it by a single-result call appear on first lookup.
        /// </summary>
        public bool IsPlaceholder { get; set; }

        public string tag { get; set; }
        public int layer { get; set; }

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            tag = "Untagged";
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            UnityPlayer.objects.Add(this);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        internal bool InScene
        {
            get { return !m_Transform.root.gameObject.m_IsAsset; }
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy); }
        }

        /// <summary>Old API: reads activeSelf, sets like SetActive.</summary>
        public bool active
        {
            get { return activeSelf; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_ActiveSelf == value)
                return;
            m_ActiveSelf = value;
            UnityPlayer.RefreshTree(this);
        }

        /// <summary>Old API: sets this object and every child.</summary>
        public void SetActiveRecursively(bool state)
        {
            foreach (var t in m_Transform.m_Children.ToArray())
                t.gameObject.SetActiveRecursively(state);
            SetActive(state);
        }

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        /// <summary>
        /// Components named by [RequireComponent] on the type are not added here. Unity's
        /// AddComponent first adds any of those that are missing.
        /// </summary>
        public Component AddComponent(Type componentType)
        {
            var c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null)
            {
                EmptyLists(mb);
                UnityPlayer.behaviours.Add(mb);
                UnityPlayer.Refresh(mb);
            }
            return c;
        }

        /// <summary>Unity's serializer gives a new script empty lists and arrays in its serialized fields.</summary>
        static void EmptyLists(MonoBehaviour mb)
        {
            for (var t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if ((f.FieldType.IsArray || f.FieldType.IsGenericType && f.FieldType.GetGenericTypeDefinition() == typeof(List<>))
                        && Serialized(f, false) && f.GetValue(mb) == null)
                        f.SetValue(mb, f.FieldType.IsArray ? Array.CreateInstance(f.FieldType.GetElementType(), 0) : Activator.CreateInstance(f.FieldType));
        }

        /// <summary>Old API: the component type named by its class name.</summary>
        public Component AddComponent(string className)
        {
            return AddComponent(UnityPlayer.FindType(className));
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (var c in m_Components)
                if (type.IsInstanceOfType(c) && !c.m_Destroyed)
                    return c;
            return IsPlaceholder && UnityPlayer.CanAdd(type) ? AddComponent(type) : null;
        }

        public Component GetComponent(string type)
        {
            foreach (var c in m_Components)
                if ((c.GetType().Name == type || c.GetType().FullName == type) && !c.m_Destroyed)
                    return c;
            return null;
        }

        public T[] GetComponents<T>()
        {
            var found = new List<T>();
            foreach (var c in m_Components)
                if (c is T && !c.m_Destroyed)
                    found.Add((T)(object)c);
            return found.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            var found = GetComponentsInChildren<T>(includeInactive);
            if (found.Length > 0)
                return found[0];
            return IsPlaceholder && UnityPlayer.CanAdd(typeof(T)) ? (T)(object)AddComponent(typeof(T)) : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var found = new List<T>();
            Collect(this, includeInactive, found);
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !go.activeInHierarchy)
                return;
            foreach (var c in go.m_Components)
                if (c is T && !c.m_Destroyed)
                    found.Add((T)(object)c);
            foreach (var t in go.m_Transform.m_Children)
                Collect(t.gameObject, includeInactive, found);
        }

        public T GetComponentInParent<T>()
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!t.gameObject.activeInHierarchy)
                    continue;
                foreach (var c in t.gameObject.m_Components)
                    if (c is T && !c.m_Destroyed)
                        return (T)(object)c;
            }
            return default(T);
        }

        public void SendMessage(string methodName)
        {
            SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = UnityPlayer.Send(this, methodName, value);
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        /// <summary>First active scene object of that name; "a/b" is a path from a root object.</summary>
        public static GameObject Find(string name)
        {
            int slash = name.Length > 1 ? name.IndexOf('/', 1) : -1;
            if (slash > 0)
            {
                // For "/Monster/Arm" the search for '/' starts at index 1 and finds 8, so rootName
                // is "Monster" and "Arm" is looked up under each root of that name. Without the
                // leading slash, "Monster/Arm" gives slash 7 and the same root.
                var rootName = name.Substring(name[0] == '/' ? 1 : 0, slash - (name[0] == '/' ? 1 : 0));
                foreach (var go in UnityPlayer.objects.ToArray())
                {
                    if (go.name != rootName || go.m_Transform.m_Parent != null || !go.InScene || go.m_Destroyed)
                        continue;
                    var t = go.m_Transform.Find(name.Substring(slash + 1));
                    if (t != null && t.gameObject.activeInHierarchy)
                        return t.gameObject;
                }
                return null;
            }
            // A single name with a leading slash, such as "/Hand", only has the slash stripped
            // here, so any active object named Hand matches. In Unity the leading slash limits the
            // match to a root object.
            if (name.StartsWith("/"))
                name = name.Substring(1);
            foreach (var go in UnityPlayer.objects.ToArray())
                if (go.name == name && !go.m_Destroyed && go.InScene && go.activeInHierarchy)
                    return go;
            return null;
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        /// <summary>
        /// A tag that is not defined gives null in this stub, since it keeps no tag list. Unity
        /// throws a UnityException for it.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (var go in UnityPlayer.objects.ToArray())
                if (go.tag == tag && !go.m_Destroyed && go.InScene && go.activeInHierarchy)
                    return go;
            return null;
        }
    }
}
