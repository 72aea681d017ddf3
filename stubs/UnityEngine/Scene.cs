// Stand-in for Unity's scene runtime: object lists, messages by name, activation, destruction and Instantiate's cloning.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Start goes out in repeated passes until no new script appears. Destruction waits for
    /// ProcessDestroys, and messages are found by reflection on script types only, skipping
    /// UnityEngine classes.
    /// </summary>
    internal static class Scene
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Component> builtins = new List<Component>();
        internal static readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
        class Pending { public Object obj; public float at; }
        static readonly List<Pending> pending = new List<Pending>();
        static bool anyDestroyed;

        internal static void Register(Component c)
        {
            if (c is MonoBehaviour mb) behaviours.Add(mb);
            else if (!(c is Transform)) builtins.Add(c);
        }

        // Clears the scene at once: no messages are sent.
        internal static void Reset()
        {
            foreach (var go in objects)
            {
                if (go.IsAsset) continue;
                go.destroyed = true;
                foreach (var c in go.components) { c.destroyed = true; c.live = false; }
            }
            objects.Clear(); behaviours.Clear(); builtins.Clear(); pending.Clear(); prefabs.Clear();
            Coroutines.Clear();
        }

        // ---- messages -------------------------------------------------------------------------
        static readonly Dictionary<(Type, string), MethodInfo[]> methodCache = new Dictionary<(Type, string), MethodInfo[]>();

        static MethodInfo[] Methods(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var found)) return found;
            var list = new List<MethodInfo>();
            for (var t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition) list.Add(m);
            return methodCache[(type, name)] = list.ToArray();
        }

        // The most derived method of that name taking the argument (or, failing that, no parameter).
        internal static MethodInfo FindMethod(Type type, string name, int argc, object arg)
        {
            MethodInfo none = null;
            foreach (var m in Methods(type, name))
            {
                var ps = m.GetParameters();
                if (argc == 1 && ps.Length == 1 &&
                    (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) return m;
                if (ps.Length == 0 && none == null) none = m;
            }
            return none;
        }

        internal static bool Send(Object target, string name) { return Send(target, name, null, false); }
        internal static bool Send(Object target, string name, object arg, bool hasArg)
        {
            var m = FindMethod(target.GetType(), name, hasArg ? 1 : 0, arg);
            if (m == null) return false;
            try
            {
                var result = m.Invoke(target, m.GetParameters().Length == 1 ? new[] { arg } : null);
                if (result is IEnumerator routine && target is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
            return true;
        }

        internal static void RunStarts()
        {
            for (bool again = true; again;)
            {
                again = false;
                foreach (var b in behaviours.ToArray())
                    if (b.live && !b.started && !b.destroyed) { b.started = true; again = true; Send(b, "Start"); }
            }
        }

        internal static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Send(b, message);
        }

        internal static void Tick(float dt)
        {
            foreach (var c in builtins.ToArray()) if (c.live && !c.destroyed) c.Tick(dt);
        }

        // ---- activation -----------------------------------------------------------------------
        static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject> { go };
            for (int i = 0; i < list.Count; i++)
                foreach (var child in list[i].transform.children) list.Add(child.gameObject);
            return list;
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var g in Subtree(go))
                foreach (var c in g.components.ToArray()) Refresh(c);
        }

        // Sends Awake on first activation and OnEnable/OnDisable when "enabled and active" changes.
        internal static void Refresh(Component c)
        {
            var go = c.m_gameObject;
            if (c.destroyed || ReferenceEquals(go, null)) return;
            if (go.activeInHierarchy && !c.awoken)
            {
                c.awoken = true;
                if (c is MonoBehaviour) Send(c, "Awake");
            }
            bool active = go.activeInHierarchy && !c.destroyed;
            if (!active && c is MonoBehaviour mb && Coroutines.all.Count > 0) Coroutines.Stop(co => ReferenceEquals(co.owner, mb));
            bool want = active && c.awoken && c.EnabledForEngine;
            if (want == c.live) return;
            c.live = want;
            if (want) c.EngineEnable(); else c.EngineDisable();
        }

        // ---- destruction ----------------------------------------------------------------------
        internal static void Destroy(Object obj, float delay)
        {
            if (obj == null) return;
            pending.Add(new Pending { obj = obj, at = Time.time + delay });
        }

        internal static void ProcessDestroys()
        {
            foreach (var p in pending.ToArray())
                if (Time.time >= p.at) { pending.Remove(p); DestroyNow(p.obj); }
            if (!anyDestroyed) return;
            anyDestroyed = false;
            objects.RemoveAll(g => g.destroyed);
            behaviours.RemoveAll(b => b.destroyed);
            builtins.RemoveAll(c => c.destroyed);
        }

        static void Disable(Component c)
        {
            if (!c.live) return;
            c.live = false;
            c.EngineDisable();
        }

        internal static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            anyDestroyed = true;
            if (o is GameObject go)
            {
                var tree = Subtree(go);
                foreach (var g in tree) foreach (var c in g.components.ToArray()) Disable(c);
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                var parent = go.transform.parentTransform;
                if (!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
                go.transform.parentTransform = null;
                foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            }
            else if (o is Transform)
                Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
            else if (o is Component c)
            {
                Disable(c);
                if (c.awoken && c is MonoBehaviour) Send(c, "OnDestroy");
                c.destroyed = true;
                c.m_gameObject.components.Remove(c);
            }
            else if (o is ScriptableObject so)
            {
                if (so.enabledSent) { so.enabledSent = false; Send(so, "OnDisable"); }
                Send(so, "OnDestroy");
                so.destroyed = true;
            }
            else o.destroyed = true;
        }

        // ---- Instantiate ----------------------------------------------------------------------
        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                var copy = original.ShallowClone();
                copy.m_name = original.name + "(Clone)";
                if (copy is ScriptableObject so) { Send(so, "Awake"); so.enabledSent = true; Send(so, "OnEnable"); }
                return copy;
            }
            var map = new Dictionary<Object, Object>(ReferenceComparer.Instance);
            var root = CloneTree(srcGo, null, map);
            root.m_name = srcGo.name + "(Clone)";
            root.assetFlag = true;   // no messages while the copy is incomplete
            if (parent != null) root.transform.SetParent(parent, worldSpace);
            if (position.HasValue) root.transform.position = position.Value;
            if (rotation.HasValue) root.transform.rotation = rotation.Value;
            foreach (var pair in map)
                if (pair.Value is MonoBehaviour clone) CopyFields(pair.Key, clone, clone.GetType(), map, 0);
            root.assetFlag = false;
            RefreshTree(root);
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(src.name, false) { layer = src.layer, tag = src.tag, m_activeSelf = src.activeSelf };
            map[src] = go;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                Component copy;
                if (c is MonoBehaviour mb)
                {
                    // A fresh instance keeps constructor values for what is then not copied (delegates).
                    var fresh = (MonoBehaviour)Activator.CreateInstance(c.GetType(), true);
                    fresh.m_enabled = mb.m_enabled;
                    copy = fresh;
                }
                else
                {
                    copy = (Component)c.ShallowClone();
                    copy.awoken = false;
                    copy.live = false;
                    copy.AfterClone(map);
                }
                go.Attach(copy);
                map[c] = copy;
            }
            go.transform.parentTransform = parent;
            if (!ReferenceEquals(parent, null)) parent.children.Add(go.transform);
            foreach (var child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Copies the script's own fields (not the engine's) and points references inside the clone at the clones.
        static void CopyFields(object src, object dst, Type type, Dictionary<Object, Object> map, int depth)
        {
            // Unlike Unity, which copies only serialized fields, every instance field except
            // delegates is copied, private ones and dictionaries included.
            for (var t = type; t != null && t != typeof(object) && t.Namespace != "UnityEngine"; t = t.BaseType)
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (!typeof(Delegate).IsAssignableFrom(f.FieldType))
                        f.SetValue(dst, CopyValue(f.GetValue(src), map, depth));
        }

        static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            if (v is Object o) return map.TryGetValue(o, out var clone) ? clone : o;
            var t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string || v is Delegate || depth > 6) return v;
            if (v is Array a)
            {
                var copy = (Array)a.Clone();
                if (!t.GetElementType().IsPrimitive)
                    for (int i = 0; i < copy.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
                return copy;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var e in (IList)v) list.Add(CopyValue(e, map, depth + 1));
                return list;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                var dict = (IDictionary)Activator.CreateInstance(t);
                foreach (DictionaryEntry e in (IDictionary)v) dict.Add(e.Key, CopyValue(e.Value, map, depth + 1));
                return dict;
            }
            if (!t.IsValueType && t.IsDefined(typeof(SerializableAttribute), false) && (t.Namespace == null || !t.Namespace.StartsWith("System")))
            {
                var copy = memberwiseClone.Invoke(v, null);
                CopyFields(v, copy, t, map, depth + 1);
                return copy;
            }
            return v;
        }

        sealed class ReferenceComparer : IEqualityComparer<Object>
        {
            internal static readonly ReferenceComparer Instance = new ReferenceComparer();
            public bool Equals(Object a, Object b) { return ReferenceEquals(a, b); }
            public int GetHashCode(Object o) { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(o); }
        }
    }
}
