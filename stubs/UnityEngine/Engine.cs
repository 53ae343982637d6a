// Stand-in for Unity's player loop: live objects, Awake/OnEnable/Start/Update/LateUpdate, coroutines, Invoke, deferred Destroy, scene switch.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<Behaviour> pendingStart = new List<Behaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        static string assetsRoot;
        internal static string pendingScene;

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public float at, repeat;
        }

        public static event Action OnFrameTick;
        public static event Action OnReset;
        public static Action<int> QuitHandler = code => Environment.Exit(code);
        public static bool ThrowExceptions { get; set; }

        public static string AssetsRoot
        {
            get => assetsRoot ??= FindAssetsRoot();
            set => assetsRoot = value;
        }

        static string FindAssetsRoot()
        {
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
                    if (Directory.Exists(Path.Combine(dir.FullName, "assets"))) return Path.Combine(dir.FullName, "assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "assets");
        }

        // ---- the live hierarchy ----

        internal static void AddRoot(GameObject go)
        {
            if (!roots.Contains(go)) roots.Add(go);
        }

        internal static void RemoveRoot(GameObject go) => roots.Remove(go);
        internal static int RootIndex(GameObject go) => roots.IndexOf(go);

        public static IEnumerable<GameObject> AllLive()
        {
            var list = new List<GameObject>();
            foreach (GameObject r in roots.ToArray()) if (!r.destroyed) list.Add(r);
            int n = list.Count;
            foreach (GameObject r in list.GetRange(0, n))
                foreach (GameObject go in Tree(r)) if (go != r) list.Add(go);
            return list;
        }

        internal static List<GameObject> Tree(GameObject top)
        {
            var list = new List<GameObject>();
            AddTree(top.transform, list);
            return list;
        }

        static void AddTree(Transform t, List<GameObject> list)
        {
            if (t.destroyed || t.gameObject.destroyed) return;
            list.Add(t.gameObject);
            foreach (Transform c in t.children.ToArray()) AddTree(c, list);
        }

        internal static IEnumerable<Object> FindAll(Type type)
        {
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                foreach (ScriptableObject so in AssetLoader.LoadedData())
                    if (type.IsInstanceOfType(so)) yield return so;
                yield break;
            }
            foreach (GameObject go in AllLive())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type == typeof(GameObject)) { yield return go; continue; }
                foreach (Component c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed) yield return c;
            }
        }

        // ---- life cycle ----

        internal static void Sync(Behaviour b)
        {
            if (b.destroyed || b.gameObject == null) return;
            GameObject go = b.gameObject;
            bool active = go.isLive && !go.destroyed && go.activeInHierarchy;
            if (active && !b.awoken)
            {
                b.awoken = true;
                Send(b, "Awake");
                if (b.destroyed) return;
                active = go.isLive && !go.destroyed && go.activeInHierarchy;
            }
            bool en = active && b.enabled;
            if (en && !b.enabledState)
            {
                b.enabledState = true;
                Send(b, "OnEnable");
            }
            else if (!en && b.enabledState)
            {
                b.enabledState = false;
                Send(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour mb) StopCoroutines(mb, c => true);
            if (b.enabledState && !b.started && !b.startQueued)
            {
                b.startQueued = true;
                pendingStart.Add(b);
            }
        }

        internal static void SyncTree(GameObject top)
        {
            foreach (GameObject go in Tree(top))
                foreach (Component c in go.components.ToArray())
                    if (c is Behaviour b) Sync(b);
        }

        internal static object Send(Component c, string message, params object[] args)
        {
            MethodInfo m = Messages.Find(c.GetType(), message, args.Length);
            return m == null ? null : Call(c, m, args.Length == 0 ? null : args);
        }

        internal static object Call(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
                return null;
            }
        }

        internal static void Report(Exception e)
        {
            // With ThrowExceptions set, an error from a script call leaves the frame loop at this
            // point, unlike Unity, which logs such an exception and carries on with the frame.
            if (ThrowExceptions) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e).Throw();
            Debug.LogException(e);
        }

        static void RunStarts()
        {
            for (int round = 0; round < 20 && pendingStart.Count > 0; round++)
            {
                Behaviour[] batch = pendingStart.ToArray();
                pendingStart.Clear();
                foreach (Behaviour b in batch)
                {
                    b.startQueued = false;
                    if (b.destroyed || !b.enabledState || b.started) continue;
                    b.started = true;
                    if (Send(b, "Start") is IEnumerator routine && b is MonoBehaviour mb) StartCoroutine(mb, routine);
                }
            }
        }

        static void RunMessage(string message)
        {
            var targets = new List<Behaviour>();
            foreach (GameObject root in roots.ToArray()) Collect(root.transform, message, targets);
            foreach (Behaviour b in targets)
                if (!b.destroyed && b.enabledState) Send(b, message);
        }

        static void Collect(Transform t, string message, List<Behaviour> targets)
        {
            GameObject go = t.gameObject;
            if (go.destroyed || !go.activeSelf) return;
            foreach (Component c in go.components)
                if (c is Behaviour b && b.enabledState && b.started && Messages.Find(c.GetType(), message, 0) != null) targets.Add(b);
            foreach (Transform child in t.children) Collect(child, message, targets);
        }

        public static void Pause(bool paused) => SendToAll("OnApplicationPause", paused);

        internal static void SendToAll(string message, params object[] args)
        {
            foreach (GameObject go in AllLive())
                if (go.activeInHierarchy)
                    foreach (Component c in go.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken && !mb.destroyed) Send(mb, message, args);
        }

        // ---- the frame ----

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        public static void Frame(float dt = 1f / 60f)
        {
            // Time moves by the fixed dt passed in, 1/60 s by default, not by real elapsed time as
            // in Unity.
            Time.Advance(dt);
            Input.BeginFrame();
            RunStarts();
            RunMessage("Update");
            RunCoroutines(false);
            RunInvokes();
            if (OnFrameTick != null)
                foreach (Action a in OnFrameTick.GetInvocationList())
                {
                    try { a(); }
                    catch (Exception e) { Report(e); }
                }
            // Physics steps once per frame here, between Update and LateUpdate, while Unity steps
            // it on a fixed timestep ahead of Update.
            Physics2D.Step();
            RunMessage("LateUpdate");
            // End-of-frame coroutines resume before the objects due for Destroy are removed, so
            // they can still see them; Unity removes those objects before rendering, and so before
            // WaitForEndOfFrame resumes.
            RunCoroutines(true);
            RunDestroys();
            if (pendingScene != null)
            {
                string name = pendingScene;
                pendingScene = null;
                LoadScene(name);
            }
            Input.EndFrame();
        }

        public static void LoadScene(string name)
        {
            foreach (GameObject r in roots.ToArray())
                if (!r.dontDestroy) DestroyNow(r);
            SceneManager.SetActive(name);
            AssetLoader.BuildScene(name);
        }

        public static void Reset()
        {
            for (int round = 0; round < 10 && roots.Count > 0; round++)
                foreach (GameObject r in roots.ToArray()) DestroyNow(r);
            roots.Clear();
            pendingStart.Clear();
            coroutines.Clear();
            invokes.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            Time.Reset();
            Input.Reset();
            SceneManager.Reset();
            Physics2D.Reset();
            AssetLoader.Reset();
            OnReset?.Invoke();
            OnFrameTick = null;
        }

        // ---- destroy ----

        internal static void ScheduleDestroy(Object obj, float t) => pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + t));

        static void RunDestroys()
        {
            for (int round = 0; round < 10; round++)
            {
                var due = new List<Object>();
                for (int i = pendingDestroy.Count - 1; i >= 0; i--)
                    if (pendingDestroy[i].Value <= Time.time + 1e-5f)
                    {
                        due.Add(pendingDestroy[i].Key);
                        pendingDestroy.RemoveAt(i);
                    }
                if (due.Count == 0) return;
                due.Reverse();
                foreach (Object o in due) DestroyNow(o);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                Transform t = go.transform;
                if (t.parentTransform != null) t.parentTransform.children.Remove(t);
                else RemoveRoot(go);
                t.parentTransform = null;
                var disabled = new HashSet<GameObject>();
                List<GameObject> tree;
                while ((tree = Tree(go).FindAll(g => !disabled.Contains(g))).Count > 0)
                    foreach (GameObject g in tree)
                    {
                        disabled.Add(g);
                        foreach (Component c in g.components.ToArray())
                            if (c is Behaviour b && b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
                    }
                tree = Tree(go);
                foreach (GameObject g in tree)
                    foreach (Component c in g.components.ToArray())
                        DestroyComponent(c, false);
                foreach (GameObject g in tree) g.destroyed = true;
            }
            else if (obj is Component c)
            {
                if (c is Transform) { Debug.LogError("Destroying the transform component is not permitted."); return; }
                c.gameObject?.RemoveComponent(c);
                DestroyComponent(c, true);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool disable)
        {
            if (c.destroyed) return;
            if (c is Behaviour b)
            {
                if (disable && b.enabledState) { b.enabledState = false; Send(b, "OnDisable"); }
                if (b.awoken) Send(b, "OnDestroy");
                if (b is MonoBehaviour mb)
                {
                    StopCoroutines(mb, x => true);
                    CancelInvokes(mb, null);
                }
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) return null;
            if (Object.IsNull(owner) || !owner.gameObject.activeInHierarchy || !owner.gameObject.isLive)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner?.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, routine = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> match)
        {
            foreach (Coroutine co in coroutines.ToArray())
                if (co.owner == (object)owner && !co.done && match(co)) Finish(co);
        }

        static void Finish(Coroutine co)
        {
            co.done = true;
            coroutines.Remove(co);
        }

        static void Step(Coroutine co)
        {
            co.wait = Coroutine.Wait.None;
            while (!co.done)
            {
                if (co.stack.Count == 0) { Finish(co); return; }
                IEnumerator top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e)
                {
                    Finish(co);
                    Report(e);
                    return;
                }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                object y = top.Current;
                co.frame = Time.frameCount;
                switch (y)
                {
                    case null:
                        co.wait = Coroutine.Wait.Frame;
                        return;
                    case WaitForSeconds w:
                        co.wait = Coroutine.Wait.Seconds;
                        co.until = Time.time + w.seconds;
                        return;
                    case WaitForEndOfFrame _:
                        co.wait = Coroutine.Wait.EndOfFrame;
                        return;
                    case Coroutine other:
                        if (other.done) continue;
                        co.wait = Coroutine.Wait.Other;
                        co.other = other;
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    default:
                        co.wait = Coroutine.Wait.Frame;
                        return;
                }
            }
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToArray())
            {
                if (co.done) continue;
                if (Object.IsNull(co.owner) || !co.owner.gameObject.activeInHierarchy) { Finish(co); continue; }
                bool ready;
                if (endOfFrame) ready = co.wait == Coroutine.Wait.EndOfFrame;
                else
                    switch (co.wait)
                    {
                        case Coroutine.Wait.Frame: ready = co.frame < Time.frameCount; break;
                        case Coroutine.Wait.Seconds: ready = Time.time >= co.until - 1e-5f; break;
                        case Coroutine.Wait.Other: ready = co.other.done; break;
                        default: ready = false; break;
                    }
                if (ready) Step(co);
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            invokes.Add(new InvokeEntry { owner = owner, method = method, at = Time.time + time, repeat = repeat });
        }

        internal static void CancelInvokes(MonoBehaviour owner, string method) =>
            invokes.RemoveAll(e => e.owner == (object)owner && (method == null || e.method == method));

        internal static bool IsInvoking(MonoBehaviour owner, string method) =>
            invokes.Exists(e => e.owner == (object)owner && (method == null || e.method == method));

        static void RunInvokes()
        {
            foreach (InvokeEntry e in invokes.ToArray())
            {
                if (!invokes.Contains(e)) continue;
                if (Object.IsNull(e.owner)) { invokes.Remove(e); continue; }
                if (Time.time < e.at - 1e-5f) continue;
                if (e.repeat > 0f) e.at += e.repeat;
                else invokes.Remove(e);
                MethodInfo m = Messages.Find(e.owner.GetType(), e.method, 0);
                if (m == null) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                else Call(e.owner, m, null);
            }
        }
    }

    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        internal static MethodInfo Find(Type type, string name, int paramCount)
        {
            var key = (type, name, paramCount);
            if (cache.TryGetValue(key, out MethodInfo found)) return found;
            for (Type t = type; t != null && t != typeof(Object); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length == paramCount && !m.IsGenericMethodDefinition && !m.IsAbstract)
                    {
                        found = m;
                        break;
                    }
                if (found != null) break;
            }
            cache[key] = found;
            return found;
        }
    }
}
