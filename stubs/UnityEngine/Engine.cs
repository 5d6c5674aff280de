// Stand-in for Unity's player loop: the one world of objects, lifecycle calls by reflection, frames,
// coroutines, Invoke, destruction at frame end, scene loading and the host's registries.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each stepped frame is a fixed 1/60 second, unlike Unity, where frame length follows real
        /// time.
        /// </summary>
        public const float FrameTime = 1f / 60f;

        static readonly List<GameObject> roots = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>();
        static readonly HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
        static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<Invocation> invocations = new List<Invocation>();
        static readonly Dictionary<string, Action> sceneBuilders = new Dictionary<string, Action>();
        static readonly Dictionary<string, Func<Object>> assetBuilders = new Dictionary<string, Func<Object>>();
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        static string pendingScene;
        static float fixedAccumulator;
        internal static int templateDepth;
        internal static int suspendDepth;

        /// <summary>Called once a frame, after Update and the coroutines, before LateUpdate (tweens, physics, plug-ins).</summary>
        internal static event Action FrameUpdate;
        internal static event Action FixedStep;
        internal static event Action Resetting;

        public static string CurrentScene { get; private set; } = "";

        /// <summary>Empties the world and every registry, and resets time, input and the random seed.</summary>
        public static void Reset()
        {
            // Objects made by an OnDestroy go too, or they would outlive the world.
            while (roots.Count > 0) foreach (GameObject go in roots.ToArray()) DestroyNow(go);
            roots.Clear(); behaviours.Clear(); awoken.Clear(); started.Clear();
            destroyQueue.Clear(); routines.Clear(); invocations.Clear();
            sceneBuilders.Clear(); assetBuilders.Clear(); assets.Clear();
            pendingScene = null; CurrentScene = ""; fixedAccumulator = 0; templateDepth = 0; suspendDepth = 0;
            Time.Reset(); Random.Reset(); PlayerPrefs.Reset(); Input.Reset(); SceneManager.ResetHandlers(); Application.ResetQuit();
            Resetting?.Invoke();
        }

        public static void RegisterScene(string name, Action builder) { sceneBuilders[name] = builder; }

        /// <summary>Registers a prefab (or other asset) under a Resources path; it is built on first load, as a template that gets no lifecycle calls.</summary>
        public static void RegisterAsset(string path, Func<Object> builder) { assetBuilders[path] = builder; assets.Remove(path); }

        /// <summary>Keeps an asset loaded from a file, so that later loads of its path return the same object.</summary>
        internal static void KeepAsset(string path, Object asset) { assets[path] = asset; }

        internal static Object LoadAsset(string path)
        {
            if (assets.TryGetValue(path, out Object asset) && asset != null) return asset;
            if (!assetBuilders.TryGetValue(path, out Func<Object> builder)) return null;
            templateDepth++;
            try { asset = builder(); }
            finally { templateDepth--; }
            assets[path] = asset;
            return asset;
        }

        /// <summary>Loads a scene at once, as the first scene of the program.</summary>
        public static void LoadSceneNow(string name) { pendingScene = name; ProcessSceneLoad(); }

        internal static void RequestScene(string name) { pendingScene = name; }

        public static void Step(int frames = 1) { for (int i = 0; i < frames; i++) Frame(); }
        public static void StepSeconds(float seconds) { Step(Math.Max(1, (int)Math.Round(seconds / FrameTime))); }

        static void Frame()
        {
            Time.Advance();
            RunStarts();
            fixedAccumulator += Time.deltaTime;
            while (Time.fixedDeltaTime > 0 && fixedAccumulator >= Time.fixedDeltaTime)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in Live()) CallSafe(mb, "FixedUpdate");
                Safe(() => FixedStep?.Invoke());
            }
            foreach (MonoBehaviour mb in Live()) CallSafe(mb, "Update");
            RunInvocations();
            RunRoutines(false);
            Safe(() => FrameUpdate?.Invoke());
            foreach (MonoBehaviour mb in Live()) CallSafe(mb, "LateUpdate");
            RunRoutines(true);
            Input.EndFrame();
            ProcessDestroys();
            ProcessSceneLoad();
        }

        static IEnumerable<MonoBehaviour> Live()
        {
            return behaviours.ToArray().Where(mb => !mb.destroyed && started.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy);
        }

        static void RunStarts()
        {
            for (int guard = 0; guard < 100; guard++)
            {
                MonoBehaviour[] pending = behaviours.Where(mb => !mb.destroyed && !started.Contains(mb) && awoken.Contains(mb) && mb.enabled && mb.gameObject.activeInHierarchy).ToArray();
                if (pending.Length == 0) return;
                foreach (MonoBehaviour mb in pending)
                {
                    if (mb.destroyed || started.Contains(mb) || !mb.isActiveAndEnabled) continue;
                    started.Add(mb);
                    object result = CallSafe(mb, "Start");
                    if (result is IEnumerator e) StartCoroutine(mb, e);
                }
            }
        }

        // ---------------------------------------------------------------- world

        internal static void Register(GameObject go)
        {
            if (!go.isTemplate) roots.Add(go);
        }

        internal static void Root(GameObject go) { if (!go.isTemplate && !roots.Contains(go)) roots.Add(go); }
        internal static void Unroot(GameObject go) { roots.Remove(go); }
        public static List<GameObject> Roots() { return roots.Where(g => !g.destroyed).ToList(); }

        public static IEnumerable<GameObject> Subtree(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform.children.ToArray())
                foreach (GameObject g in Subtree(child.gameObject)) yield return g;
        }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject))
                return roots.ToArray().SelectMany(Subtree).Where(g => !g.destroyed && g.activeInHierarchy);
            return roots.ToArray().SelectMany(Subtree).Where(g => !g.destroyed && g.activeInHierarchy)
                .SelectMany(g => g.components).Where(c => type.IsInstanceOfType(c) && !(c is Behaviour b && !b.enabled));
        }

        internal static void ComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb) || c.gameObject.isTemplate) return;
            behaviours.Add(mb);
            if (suspendDepth == 0 && c.gameObject.activeInHierarchy) Activate(mb);
        }

        static void Activate(MonoBehaviour mb)
        {
            if (mb.destroyed) return;
            if (awoken.Add(mb)) CallSafe(mb, "Awake");
            if (!mb.destroyed && mb.enabled && mb.gameObject.activeInHierarchy) CallSafe(mb, "OnEnable");
        }

        /// <summary>Runs Awake/OnEnable (or OnDisable) down a subtree whose activeInHierarchy changed.</summary>
        internal static void ActivationChanged(GameObject go, bool nowActive)
        {
            if (go.isTemplate || suspendDepth > 0) return;
            foreach (GameObject g in Subtree(go).ToArray())
            {
                if (g != go && !g.activeSelf) continue;
                if (nowActive && !g.activeInHierarchy) continue;   // a destroyed active tree is still active here, and is disabled too
                foreach (Component c in g.components.ToArray())
                {
                    if (!(c is MonoBehaviour mb)) continue;
                    if (nowActive) Activate(mb);
                    else if (mb.enabled && awoken.Contains(mb))
                    {
                        CallSafe(mb, "OnDisable");
                        StopAllCoroutines(mb);
                    }
                }
            }
        }

        /// <summary>Activates a freshly built tree (after Instantiate has set every field).</summary>
        internal static void ActivateTree(GameObject go)
        {
            if (go.isTemplate || !go.activeInHierarchy) return;
            ActivationChanged(go, true);
        }

        internal static void EnabledChanged(Behaviour b)
        {
            if (!(b is MonoBehaviour mb) || b.gameObject == null || b.gameObject.isTemplate || !b.gameObject.activeInHierarchy) return;
            if (b.enabled) Activate(mb);
            else if (awoken.Contains(mb)) CallSafe(mb, "OnDisable");
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            if (ReferenceEquals(obj, null)) return;
            destroyQueue.Add((obj, Time.time + delay));
        }

        static void ProcessDestroys()
        {
            var due = destroyQueue.Where(d => d.time <= Time.time).ToList();
            foreach (var d in due) destroyQueue.Remove(d);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy && !go.isTemplate) ActivationChanged(go, false);
                foreach (GameObject g in Subtree(go).Reverse().ToArray())
                {
                    foreach (Component c in g.components.ToArray()) DestroyComponent(c, false);
                    g.destroyed = true;
                }
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                roots.Remove(go);
            }
            else if (obj is Component c)
            {
                // Destroying a Transform here destroys its whole GameObject, unlike Unity, which
                // refuses to destroy a Transform and logs an error.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DestroyComponent(c, true);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void DestroyComponent(Component c, bool disable)
        {
            if (c is MonoBehaviour mb)
            {
                if (disable && mb.enabled && mb.gameObject.activeInHierarchy && awoken.Contains(mb)) CallSafe(mb, "OnDisable");
                if (awoken.Contains(mb)) CallSafe(mb, "OnDestroy");
                StopAllCoroutines(mb);
                CancelInvoke(mb, null);
                behaviours.Remove(mb);
                awoken.Remove(mb); started.Remove(mb);
            }
            c.destroyed = true;
        }

        static void ProcessSceneLoad()
        {
            if (pendingScene == null) return;
            string name = pendingScene;
            pendingScene = null;
            foreach (GameObject go in roots.ToArray()) if (!go.dontDestroyOnLoad) DestroyNow(go);
            destroyQueue.RemoveAll(d => d.obj.destroyed);
            if (!sceneBuilders.TryGetValue(name, out Action builder))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            CurrentScene = name;
            // As a scene file loads: every object and field first, then Awake/OnEnable on the active ones.
            List<GameObject> before = roots.ToList();
            suspendDepth++;
            try { Safe(builder); }
            finally { suspendDepth--; }
            foreach (GameObject go in roots.Except(before).ToArray()) ActivateTree(go);
            SceneManager.RaiseSceneLoaded(new Scene(name));
        }

        /// <summary>Quits: OnApplicationQuit, then PlayerPrefs are written.</summary>
        public static void Quit()
        {
            foreach (MonoBehaviour mb in behaviours.ToArray()) if (awoken.Contains(mb)) CallSafe(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
        }

        // ---------------------------------------------------------------- messages

        internal static MethodInfo FindMethod(Type type, string name, int argCount)
        {
            if (methodCache.TryGetValue((type, name + "/" + argCount), out MethodInfo cached)) return cached;
            MethodInfo found = null;
            for (Type t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == argCount && !m.IsGenericMethodDefinition);
            methodCache[(type, name + "/" + argCount)] = found;
            return found;
        }

        /// <summary>Calls a method by name (with the value if it takes one), logging an exception.</summary>
        internal static object Call(MonoBehaviour mb, string name, object value)
        {
            MethodInfo m = (value != null ? FindMethod(mb.GetType(), name, 1) : null) ?? FindMethod(mb.GetType(), name, 0) ?? FindMethod(mb.GetType(), name, 1);
            if (m == null) return null;
            object[] args = m.GetParameters().Length == 1 ? new[] { value } : new object[0];
            try { return m.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        internal static bool CallMessage(MonoBehaviour mb, string name, object value)
        {
            if (FindMethod(mb.GetType(), name, 0) == null && FindMethod(mb.GetType(), name, 1) == null) return false;
            Call(mb, name, value);
            return true;
        }

        static object CallSafe(MonoBehaviour mb, string name)
        {
            MethodInfo m = FindMethod(mb.GetType(), name, 0);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); return null; }
        }

        /// <summary>Sends a message with one argument to every live behaviour that has it (OnApplicationFocus ...).</summary>
        public static void Broadcast(string name, object value)
        {
            foreach (MonoBehaviour mb in behaviours.ToArray())
                if (awoken.Contains(mb) && mb.isActiveAndEnabled) CallMessage(mb, name, value);
        }

        static void Safe(Action a)
        {
            try { a(); }
            catch (Exception e) { Debug.LogException(e); }
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        class Routine
        {
            public MonoBehaviour owner;
            public Coroutine handle;
            public string methodName;
            public readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
            public object waitFor;
            public bool endOfFrame;
        }

        class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
            public float repeat;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName = null)
        {
            if (routine == null) return null;
            Routine r = new Routine { owner = owner, handle = new Coroutine(), methodName = methodName };
            r.stack.Push(routine);
            routines.Add(r);
            Advance(r);
            return r.handle;
        }

        internal static void StopCoroutine(MonoBehaviour owner, object key)
        {
            foreach (Routine r in routines.ToArray())
                if (r.owner == owner && (r.handle == key || r.stack.Contains(key) || (key is string s && r.methodName == s))) Finish(r);
        }

        internal static void StopAllCoroutines(MonoBehaviour owner)
        {
            foreach (Routine r in routines.ToArray()) if (ReferenceEquals(r.owner, owner)) Finish(r);
        }

        static void Finish(Routine r)
        {
            routines.Remove(r);
            r.handle.done = true;
        }

        static bool Ready(Routine r, bool endOfFrame)
        {
            if (r.endOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            switch (r.waitFor)
            {
                case null: return true;
                case WaitForSeconds w: return Time.time >= w.until;
                case WaitForSecondsRealtime w: return Time.unscaledTime >= w.until;
                case Coroutine c: return c.done;
                case CustomYieldInstruction c: return !c.keepWaiting;
                // A WaitForFixedUpdate falls through to here, so it resumes at the next ordinary
                // coroutine pass after Update, unlike Unity, which resumes it after the next
                // FixedUpdate.
                default: return true;
            }
        }

        static void RunRoutines(bool endOfFrame)
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r)) continue;
                if (r.owner.destroyed) { Finish(r); continue; }
                if (Ready(r, endOfFrame)) Advance(r);
            }
        }

        static void Advance(Routine r)
        {
            r.waitFor = null; r.endOfFrame = false;
            while (r.stack.Count > 0)
            {
                IEnumerator top = r.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); Finish(r); return; }
                if (!routines.Contains(r)) return;
                if (!moved) { r.stack.Pop(); continue; }
                object y = top.Current;
                switch (y)
                {
                    case WaitForSecondsRealtime w: w.until = Time.unscaledTime + w.seconds; break;
                    case CustomYieldInstruction _: break;
                    case IEnumerator nested: r.stack.Push(nested); continue;
                    case WaitForSeconds w: w.until = Time.time + w.seconds; break;
                    case WaitForEndOfFrame _: r.endOfFrame = true; break;
                }
                r.waitFor = y;
                return;
            }
            Finish(r);
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat)
        {
            invocations.Add(new Invocation { owner = owner, method = method, time = Time.time + delay, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invocations.RemoveAll(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        internal static bool IsInvoking(MonoBehaviour owner, string method)
        {
            return invocations.Any(i => ReferenceEquals(i.owner, owner) && (method == null || i.method == method));
        }

        static void RunInvocations()
        {
            foreach (Invocation inv in invocations.OrderBy(i => i.time).ToArray())
            {
                if (!invocations.Contains(inv) || inv.time > Time.time) continue;
                if (inv.owner.destroyed) { invocations.Remove(inv); continue; }
                if (inv.repeat > 0) inv.time += inv.repeat;
                else invocations.Remove(inv);
                if (FindMethod(inv.owner.GetType(), inv.method, 0) == null)
                    Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Call(inv.owner, inv.method, null);
            }
        }
    }
}
