// Stand-in for UnityEngine.Object and HideFlags (Unity engine): names, Unity's destroyed-equals-null,
// Instantiate (a copy of the object tree), Destroy at the end of the frame, DontDestroyOnLoad, Find*OfType,
// MissingReferenceException for the name of a component of a destroyed object.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public enum HideFlags
    {
        HideAndDontSave = 61
    }

    public class MissingReferenceException : SystemException
    {
        public MissingReferenceException(string message) : base(message) { }
    }

    public class Object
    {
        string m_Name = "";
        internal bool m_Destroyed;

        public HideFlags hideFlags { get; set; }

        /// <summary>
        /// A component shares the name of its GameObject. Once the object is destroyed (after its
        /// OnDestroy calls) a component's name throws, as in Unity.
        /// </summary>
        public string name
        {
            get
            {
                var c = this as Component;
                if (IsGoneComponent)
                    throw new MissingReferenceException("The object of type '" + GetType().Name + "' has been destroyed but you are still trying to access it.");
                return c != null && c.m_GameObject != null ? c.m_GameObject.name : m_Name;
            }
            set
            {
                var c = this as Component;
                if (c != null && c.m_GameObject != null)
                    c.m_GameObject.name = value;
                else
                    m_Name = value;
            }
        }

        /// <summary>A component of a destroyed object: Unity throws on its name and prints it as "null".</summary>
        bool IsGoneComponent
        {
            get
            {
                var c = this as Component;
                return !ReferenceEquals(c, null) && m_Destroyed && (ReferenceEquals(c.m_GameObject, null) || c.m_GameObject.m_Destroyed);
            }
        }

        static bool IsNull(Object o)
        {
            return ReferenceEquals(o, null) || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xNull = IsNull(x), yNull = IsNull(y);
            if (xNull || yNull)
                return xNull && yNull;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object exists)
        {
            return !IsNull(exists);
        }

        public override bool Equals(object other)
        {
            if (other != null && !(other is Object))
                return false;
            return this == (Object)other;
        }

        public override int GetHashCode()
        {
            return RuntimeHelpers.GetHashCode(this);
        }

        public override string ToString()
        {
            if (IsGoneComponent)
                return "null";
            return name + " (" + GetType().FullName + ")";
        }

        public static Object Instantiate(Object original)
        {
            return Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        /// <summary>Destroyed at the end of the current frame.</summary>
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj))
                UnityPlayer.pendingDestroy.Add(obj);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (!IsNull(obj))
                UnityPlayer.DestroyNow(obj);
        }

        /// <summary>The object (a component: its GameObject) survives scene loads.</summary>
        public static void DontDestroyOnLoad(Object target)
        {
            // Any object is marked here, whether it is a child or a root. Unity applies
            // DontDestroyOnLoad only to root objects and logs a warning for others.
            var go = target is Component ? ((Component)target).m_GameObject : target as GameObject;
            if (go != null)
                go.m_DontDestroy = true;
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            var found = new List<Object>();
            foreach (var go in UnityPlayer.objects.ToArray())
            {
                if (go.m_Destroyed || !go.InScene || !go.activeInHierarchy)
                    continue;
                if (type.IsInstanceOfType(go))
                    found.Add(go);
                foreach (var c in go.m_Components)
                    if (type.IsInstanceOfType(c))
                        found.Add(c);
            }
            return found.ToArray();
        }

        public static Object[] FindSceneObjectsOfType(Type type)
        {
            return FindObjectsOfType(type);
        }

        static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            var comp = original as Component;
            var go = comp != null ? comp.m_GameObject : original as GameObject;
            if (go == null)
            {
                // An asset such as a material is copied with MemberwiseClone, which is a shallow
                // copy. Its reference-typed fields, like a Material's property dictionary, stay
                // shared with the original, whereas Unity's Instantiate gives an independent copy.
                var copy = (Object)original.MemberwiseClone();
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var map = new Dictionary<Object, Object>();
            UnityPlayer.suspend++;
            GameObject root;
            try
            {
                root = CloneTree(go, null, map);
                root.name = go.name + "(Clone)";
                root.transform.localPosition = placed ? position : go.transform.position;
                root.transform.localRotation = placed ? rotation : go.transform.rotation;
                foreach (var pair in map)
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map, new Dictionary<object, object>(ReferenceEqualityComparer.Instance));
            }
            finally
            {
                UnityPlayer.suspend--;
            }
            UnityPlayer.RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var dst = new GameObject(src.name);
            map[src] = dst;
            map[src.transform] = dst.transform;
            dst.tag = src.tag;
            dst.layer = src.layer;
            dst.m_ActiveSelf = src.m_ActiveSelf;
            dst.IsPlaceholder = src.IsPlaceholder;
            if (parent != null)
                dst.transform.SetParent(parent, false);
            dst.transform.localPosition = src.transform.localPosition;
            dst.transform.localRotation = src.transform.localRotation;
            dst.transform.localScale = src.transform.localScale;
            foreach (var c in src.m_Components.ToArray())
            {
                if (c is Transform)
                    continue;
                var copy = dst.AddComponent(c.GetType());
                copy.hideFlags = c.hideFlags;
                if (c is Behaviour)
                    ((Behaviour)copy).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = copy;
            }
            foreach (var child in src.transform.m_Children.ToArray())
                CloneTree(child.gameObject, dst.transform, map);
            return dst;
        }

        /// <summary>
        /// Copies the fields Unity would serialize (public or [SerializeField]; every field of a
        /// stand-in type), remapping references into the copied tree; other fields keep the values
        /// the new instance was created with.
        /// </summary>
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (Serialized(f, t.Assembly == typeof(Object).Assembly))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, seen));
                }
            }
        }

        /// <summary>
        /// A field Unity serializes: public or [SerializeField] (any field when allFields), not
        /// readonly or [NonSerialized], of a serializable type.
        /// </summary>
        internal static bool Serialized(FieldInfo f, bool allFields)
        {
            return !f.IsInitOnly && !f.IsNotSerialized && Serializable(f.FieldType)
                && (allFields || f.IsPublic || f.IsDefined(typeof(SerializeField), true));
        }

        static bool Serializable(Type t)
        {
            // Any struct counts as serializable here, and nested arrays or lists such as int[][]
            // or List<int[]> pass through the recursion. Unity serializes only its own structs and
            // [Serializable] ones, and no nested containers.
            if (t.IsPrimitive || t.IsEnum || t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
                return true;
            if (t.IsArray)
                return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
                return Serializable(t.GetGenericArguments()[0]);
            return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && t.Namespace != "System" && (t.Namespace == null || !t.Namespace.StartsWith("System."));
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, Dictionary<object, object> seen)
        {
            if (v == null || v is string || v.GetType().IsValueType)
                return v;
            var o = v as Object;
            if (o != null)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            object done;
            // An instance met again within one copy returns its first copy, so shared references
            // and cycles survive. Unity serializes plain [Serializable] classes inline instead,
            // giving each field its own copy and cutting off deep nesting.
            if (seen.TryGetValue(v, out done))
                return done;
            var t = v.GetType();
            if (v is Array)
            {
                var a = (Array)v;
                var copy = Array.CreateInstance(t.GetElementType(), a.Length);
                seen[v] = copy;
                for (int i = 0; i < a.Length; i++)
                    copy.SetValue(CopyValue(a.GetValue(i), map, seen), i);
                return copy;
            }
            if (v is IList)
            {
                var list = (IList)Activator.CreateInstance(t);
                seen[v] = list;
                foreach (var e in (IList)v)
                    list.Add(CopyValue(e, map, seen));
                return list;
            }
            object instance;
            try
            {
                instance = Activator.CreateInstance(t, true);
            }
            catch (MissingMethodException)
            {
                instance = RuntimeHelpers.GetUninitializedObject(t);
            }
            seen[v] = instance;
            CopyFields(v, instance, t, map, seen);
            return instance;
        }
    }
}
