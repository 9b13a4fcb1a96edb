// The Unity stand-in's runner (plays the Unity player's part): scene and prefab registrations, the
// frame loop with the message calls (Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate,
// OnDisable, OnDestroy), coroutines, end-of-frame Destroy and scene loading, and Reset for tests.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Plays the engine's part for tests, holding every object, script, coroutine, registration and
    /// the method cache in static lists that only Reset clears. Frame always runs FixedUpdate
    /// exactly once per frame with a 1/60 s step, where Unity runs it zero or more times on its own
    /// fixed timestep. Within a frame the order is: Start for new scripts, FixedUpdate, Update,
    /// coroutines, LateUpdate, then async operations, pending Destroy calls and a pending scene
    /// load. While suspend is above 0, Refresh and RefreshTree do nothing, so objects built during
    /// a scene load or a Find-made placeholder do not wake until their tree is refreshed.
    /// </summary>
    public static class UnityPlayer
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static readonly Dictionary<string, Action<GameObject>> prefabSetups = new Dictionary<string, Action<GameObject>>();
        internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
        internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<Tuple<Type, string, bool>, MethodInfo> methods = new Dictionary<Tuple<Type, string, bool>, MethodInfo>();
        static readonly HashSet<GameObject> dying = new HashSet<GameObject>();
        /// <summary>While above 0, new and moved objects get no Awake/OnEnable yet (a scene or copy being built).</summary>
        internal static int suspend;
        internal static string pendingScene;

        /// <summary>build() creates the scene's root objects when the scene loads.</summary>
        public static void RegisterScene(string name, Action build)
        {
            scenes[name] = build;
        }

        /// <summary>setup() dresses the placeholder prefab for that Resources path when it is first loaded.</summary>
        public static void RegisterPrefab(string path, Action<GameObject> setup)
        {
            prefabSetups[path] = setup;
            prefabs.Remove(path);
        }

        /// <summary>Marks the object and its children as placeholders (authored content that is not here).</summary>
        public static void MarkPlaceholder(GameObject go)
        {
            go.IsPlaceholder = true;
            foreach (var t in go.transform.m_Children)
                MarkPlaceholder(t.gameObject);
        }

        /// <summary>Input.GetKeyDown and GetKeyUp of the key are true during the next frame.</summary>
        public static void PressKey(KeyCode key)
        {
            Input.queued.Add(key);
        }

        /// <summary>
        /// Loads the scene now: destroys every root object not kept by DontDestroyOnLoad, then builds
        /// the registered scene (nothing if unregistered) and wakes its objects.
        /// </summary>
        public static void LoadScene(string name)
        {
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null && !go.m_IsAsset && !go.m_DontDestroy)
                    DestroyNow(go);
            Application.loadedLevelName = name;
            Action build;
            // An unregistered name still destroys the old scene and sets loadedLevelName, then
            // builds nothing, where Unity would refuse to load a scene it does not know.
            if (scenes.TryGetValue(name, out build))
            {
                suspend++;
                try
                {
                    build();
                }
                finally
                {
                    suspend--;
                }
            }
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                    RefreshTree(go);
        }

        /// <summary>One frame: Start for new scripts, FixedUpdate, Update, coroutines, LateUpdate, end-of-frame work.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            Time.unscaledTime += Time.step;
            Time.time += Time.deltaTime;
            Input.pressed.UnionWith(Input.queued);
            Input.queued.Clear();

            var snapshot = behaviours.ToArray();
            foreach (var b in snapshot)
                if (b.m_Live && !b.m_Started)
                {
                    b.m_Started = true;
                    Call(b, "Start");
                }
            // Reuses the snapshot taken before Start, so a script added during this frame gets no
            // FixedUpdate, Update or LateUpdate until a later frame.
            CallAll(snapshot, "FixedUpdate");
            CallAll(snapshot, "Update");
            foreach (var co in coroutines.ToArray())
                if (co.Ready())
                    co.Step();
            CallAll(snapshot, "LateUpdate");

            foreach (var op in operations.ToArray())
                if (op.Advance())
                    operations.Remove(op);
            var due = pendingDestroy.ToArray();
            pendingDestroy.Clear();
            foreach (var o in due)
                DestroyNow(o);
            if (pendingScene != null)
            {
                var scene = pendingScene;
                pendingScene = null;
                LoadScene(scene);
            }
            objects.RemoveAll(go => go.m_Destroyed);
            behaviours.RemoveAll(b => b.m_Destroyed);
            coroutines.RemoveAll(co => co.m_Done);
            Input.pressed.Clear();
        }

        public static void RunFrames(int n)
        {
            for (int i = 0; i < n; i++)
                Frame();
        }

        /// <summary>Frames until that much unscaled time has passed.</summary>
        public static void RunSeconds(float seconds)
        {
            RunFrames((int)Math.Ceiling(seconds / Time.step - 1e-3));
        }

        /// <summary>Destroys every object, clears the registrations, time and input; PlayerPrefs are read again on next use.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray())
                if (!go.m_Destroyed && go.transform.m_Parent == null)
                    DestroyNow(go);
            objects.Clear();
            behaviours.Clear();
            coroutines.Clear();
            operations.Clear();
            pendingDestroy.Clear();
            prefabSetups.Clear();
            prefabs.Clear();
            assets.Clear();
            scenes.Clear();
            dying.Clear();
            suspend = 0;
            pendingScene = null;
            Time.time = 0f;
            Time.unscaledTime = 0f;
            Time.frameCount = 0;
            Time.timeScale = 1f;
            Application.loadedLevelName = "";
            Application.targetFrameRate = -1;
            Input.queued.Clear();
            Input.pressed.Clear();
            Input.multiTouchEnabled = true;
            PlayerPrefs.Unload();
        }

        static void CallAll(MonoBehaviour[] snapshot, string message)
        {
            foreach (var b in snapshot)
                if (b.m_Live && b.m_Started)
                    Call(b, message);
        }

        /// <summary>Brings a script's Awake/OnEnable/OnDisable up to date with its object's state.</summary>
        internal static void Refresh(MonoBehaviour b)
        {
            if (suspend > 0 || b.m_Destroyed || b.m_GameObject == null)
                return;
            var go = b.m_GameObject;
            if (!b.m_Awoken && go.activeInHierarchy && go.InScene)
            {
                b.m_Awoken = true;
                Call(b, "Awake");
            }
            bool active = !b.m_Destroyed && go.activeInHierarchy && go.InScene;
            bool live = active && b.m_Enabled;
            if (live && !b.m_Live)
            {
                b.m_Live = true;
                Call(b, "OnEnable");
            }
            else if (!live && b.m_Live)
            {
                b.m_Live = false;
                Call(b, "OnDisable");
            }
            if (!active)
                b.StopAllCoroutines();
        }

        internal static void RefreshTree(GameObject go)
        {
            if (suspend > 0 || go.m_Destroyed)
                return;
            foreach (var c in go.m_Components.ToArray())
                if (c is MonoBehaviour)
                    Refresh((MonoBehaviour)c);
            foreach (var t in go.transform.m_Children.ToArray())
                RefreshTree(t.gameObject);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed)
                return;
            var go = obj as GameObject;
            if (go != null)
            {
                if (dying.Contains(go))
                    return;
                var tree = new List<GameObject>();
                Collect(go, tree);
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        if (c is MonoBehaviour && ((MonoBehaviour)c).m_Live)
                        {
                            ((MonoBehaviour)c).m_Live = false;
                            Call((MonoBehaviour)c, "OnDisable");
                        }
                foreach (var g in tree)
                    foreach (var c in g.m_Components.ToArray())
                        EndComponent(c);
                var parent = go.transform.m_Parent;
                if (parent != null)
                    parent.m_Children.RemoveAll(t => ReferenceEquals(t, go.transform));
                go.transform.m_Parent = null;
                foreach (var g in tree)
                {
                    g.m_Destroyed = true;
                    dying.Remove(g);
                }
                return;
            }
            var comp = obj as Component;
            if (comp is Transform)
                return;
            if (comp != null)
            {
                var mb = comp as MonoBehaviour;
                if (mb != null && mb.m_Live)
                {
                    mb.m_Live = false;
                    Call(mb, "OnDisable");
                }
                EndComponent(comp);
                comp.m_GameObject.m_Components.RemoveAll(c => ReferenceEquals(c, comp));
                return;
            }
            obj.m_Destroyed = true;
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            dying.Add(go);
            tree.Add(go);
            foreach (var t in go.transform.m_Children)
                Collect(t.gameObject, tree);
        }

        static void EndComponent(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb != null && !mb.m_Destroyed)
            {
                if (mb.m_Awoken)
                    Call(mb, "OnDestroy");
                mb.StopAllCoroutines();
            }
            c.m_Destroyed = true;
        }

        /// <summary>Calls the method on every script of the object; false when none has it.</summary>
        internal static bool Send(GameObject go, string methodName, object value)
        {
            bool received = false;
            foreach (var c in go.m_Components.ToArray())
            {
                var mb = c as MonoBehaviour;
                if (mb == null || mb.m_Destroyed)
                    continue;
                var m = FindMethod(mb.GetType(), methodName, value != null);
                if (m == null)
                    continue;
                received = true;
                Invoke(mb, m, value);
            }
            return received;
        }

        static void Call(MonoBehaviour b, string message)
        {
            var m = FindMethod(b.GetType(), message, false);
            if (m != null)
                Invoke(b, m, null);
        }

        static void Invoke(MonoBehaviour b, MethodInfo m, object value)
        {
            var ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                var pt = ps[0].ParameterType;
                args = new[] { value == null && pt.IsValueType ? Activator.CreateInstance(pt) : value };
            }
            try
            {
                var result = m.Invoke(b, args);
                if (result is IEnumerator)
                    b.StartCoroutine((IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
            }
            catch (ArgumentException e)
            {
                Debug.LogError("Failed to call function " + m.Name + " of class " + b.GetType().Name + ": " + e.Message);
            }
        }

        /// <summary>The script method of that name (any access, base classes included), with 0 or 1 parameter.</summary>
        static MethodInfo FindMethod(Type type, string name, bool hasArg)
        {
            var key = Tuple.Create(type, name, hasArg);
            MethodInfo found;
            if (methods.TryGetValue(key, out found))
                return found;
            MethodInfo zero = null, one = null;
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (m.Name != name || m.IsGenericMethodDefinition)
                        continue;
                    int n = m.GetParameters().Length;
                    if (n == 0 && zero == null)
                        zero = m;
                    else if (n == 1 && one == null)
                        one = m;
                }
            found = hasArg ? one ?? zero : zero ?? one;
            methods[key] = found;
            return found;
        }

        /// <summary>Whether the placeholder rule may add a component of this type.</summary>
        internal static bool CanAdd(Type t)
        {
            return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface && t != typeof(Transform)
                && !t.ContainsGenericParameters && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
        }

        internal static Type FindType(string className)
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
                foreach (var t in a.GetTypes())
                    if ((t.Name == className || t.FullName == className) && typeof(Component).IsAssignableFrom(t))
                        return t;
            throw new ArgumentException("AddComponent: class " + className + " not found");
        }
    }
}
