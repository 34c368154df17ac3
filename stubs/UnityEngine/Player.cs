// Stand-in for the Unity player loop (Unity engine), stand-in only: the host and tests drive frames with Tick/RunFrames/Run; Reset empties the world and seeds Random.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Player
    {
        public const float FrameTime = 1f / 30f;
        public static readonly List<Exception> Errors = new List<Exception>();
        public static event Action OnReset;

        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> routines = new List<Coroutine>();
        static readonly List<Behaviour> starts = new List<Behaviour>();
        static readonly HashSet<Behaviour> started = new HashSet<Behaviour>();
        static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> methods = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Tick(FrameTime); }
        public static void Run(float seconds) { RunFrames(Mathf.CeilToInt(seconds / FrameTime - 0.001f)); }

        public static void Tick(float seconds)
        {
            Time.Advance(seconds);
            RunStarts();
            Each("Update");
            Resume(false);
            Each("LateUpdate");
            Resume(true);
            // Pending destroys run after the end-of-frame coroutines here; in Unity they happen
            // before rendering, so before WaitForEndOfFrame resumes. No FixedUpdate or physics
            // step is run.
            for (bool any = true; any; )
            {
                any = false;
                foreach (var d in doomed.ToArray())
                    if (d.Value <= Time.time) { doomed.Remove(d); DestroyNow(d.Key); any = true; }
            }
        }

        public static void Reset()
        {
            foreach (var go in GameObject.all.ToArray()) if (go.transform.parentT == null) DestroyNow(go);
            GameObject.all.Clear();
            behaviours.Clear(); routines.Clear(); starts.Clear(); started.Clear(); doomed.Clear(); Errors.Clear();
            Time.Reset();
            Resources.registered.Clear();
            SceneManagement.SceneManager.Reset();
            Input.Reset();
            PlayerPrefs.Forget();
            Application.platform = RuntimePlatform.WindowsPlayer;
            // Random gets a fixed seed on each Reset, while Unity seeds it differently at every
            // start.
            Random.InitState(0);
            if (OnReset != null) OnReset();
        }

        static void RunStarts()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (var b in starts.ToArray())
                {
                    if (b.destroyed) { starts.Remove(b); continue; }
                    if (!b.wasEnabled) continue;
                    starts.Remove(b);
                    started.Add(b);
                    any = true;
                    CallNamed(b, "Start");
                }
            }
        }

        static void Each(string method)
        {
            foreach (var b in behaviours.ToArray())
                if (b.wasEnabled && !b.destroyed && started.Contains(b)) CallNamed(b, method);
        }

        internal static MethodInfo FindMethod(Type t, string name)
        {
            var key = new KeyValuePair<Type, string>(t, name);
            MethodInfo m;
            if (methods.TryGetValue(key, out m)) return m;
            for (var k = t; m == null && k != null && k != typeof(Component); k = k.BaseType)
                m = k.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == name && x.GetParameters().Length == 0);
            methods[key] = m;
            return m;
        }

        static void CallNamed(Behaviour b, string name)
        {
            var m = FindMethod(b.GetType(), name);
            if (m != null) Call(b, m);
        }

        internal static void Call(Object target, MethodInfo m)
        {
            try
            {
                var r = m.Invoke(target, null);
                var e = r as IEnumerator;
                // Any message that returns an IEnumerator is run as a coroutine here; Unity does
                // this for Start but rejects Update or LateUpdate written as coroutines.
                if (e != null && target is MonoBehaviour) StartRoutine((MonoBehaviour)target, e);
            }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
        }

        internal static void Fail(Exception ex)
        {
            Errors.Add(ex);
            Debug.LogException(ex);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) if (c is Behaviour) Refresh((Behaviour)c);
            foreach (var ch in go.transform.children.ToArray()) RefreshTree(ch.go);
        }

        internal static void Refresh(Behaviour b)
        {
            if (b.destroyed || !b.live) return;
            if (!b.awoken && b.go.activeInHierarchy)
            {
                b.awoken = true;
                CallNamed(b, "Awake");
            }
            bool active = !b.destroyed && b.go.activeInHierarchy;
            bool should = active && b.enabled;
            if (should && !b.wasEnabled)
            {
                b.wasEnabled = true;
                if (!started.Contains(b) && !starts.Contains(b)) starts.Add(b);
                CallNamed(b, "OnEnable");
            }
            else if (!should && b.wasEnabled)
            {
                b.wasEnabled = false;
                CallNamed(b, "OnDisable");
            }
            if (!active) StopRoutines(r => r.owner == b);
        }

        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            routines.Add(c);
            Step(c);
            return c;
        }

        internal static void StopRoutines(Predicate<Coroutine> match)
        {
            foreach (var c in routines.ToArray()) if (match(c)) { c.done = true; routines.Remove(c); }
        }

        static void Step(Coroutine c)
        {
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception ex) { Fail(ex); more = false; }
            if (c.done) return;
            if (!more)
            {
                c.done = true;
                routines.Remove(c);
                if (c.waiter != null && !c.waiter.done && c.waiter.owner.go.activeInHierarchy) Step(c.waiter);
                return;
            }
            int frame = Time.frameCount;
            object y = c.routine.Current;
            c.endOfFrame = y is WaitForEndOfFrame;
            var w = y as WaitForSeconds;
            var inner = y as Coroutine;
            var nested = y as IEnumerator;
            var op = y as AsyncOperation;
            if (c.endOfFrame) c.ready = () => true;
            else if (w != null) { float until = Time.time + w.seconds; c.ready = () => Time.frameCount > frame && Time.time >= until; }
            else if (inner != null) { inner.waiter = c; c.ready = () => inner.done; }
            else if (nested != null)
            {
                c.ready = () => false;
                var n = StartRoutine(c.owner, nested);
                if (n == null || n.done) c.ready = () => true; else n.waiter = c;
            }
            else if (op != null) c.ready = () => op.isDone;
            else c.ready = () => Time.frameCount > frame;
        }

        static void Resume(bool endOfFrame)
        {
            foreach (var c in routines.ToArray())
            {
                if (c.done || c.endOfFrame != endOfFrame) continue;
                if (c.owner == null || !c.owner.go.activeInHierarchy) { c.done = true; routines.Remove(c); continue; }
                if (c.ready()) Step(c);
            }
        }

        internal static void DestroyAt(Object obj, float time) { doomed.Add(new KeyValuePair<Object, float>(obj, time)); }

        internal static void DestroyNow(Object obj)
        {
            if ((object)obj == null || obj.destroyed) return;
            var go = obj as GameObject;
            if (go != null)
            {
                var tree = new List<GameObject>();
                Collect(go, tree);
                var parts = tree.SelectMany(g => g.components).OfType<Behaviour>().ToList();
                foreach (var b in parts) if (b.wasEnabled && !b.destroyed) { b.wasEnabled = false; CallNamed(b, "OnDisable"); }
                foreach (var b in parts) Retire(b);
                foreach (var g in tree)
                {
                    foreach (var c in g.components) c.destroyed = true;
                    g.destroyed = true;
                    GameObject.all.Remove(g);
                }
                if (go.transform.parentT != null) go.transform.parentT.children.Remove(go.transform);
            }
            else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted.");
            else if (obj is Component)
            {
                var c = (Component)obj;
                var b = c as Behaviour;
                if (b != null && b.wasEnabled) { b.wasEnabled = false; CallNamed(b, "OnDisable"); }
                if (b != null) Retire(b);
                c.destroyed = true;
                c.go.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        static void Retire(Behaviour b)
        {
            StopRoutines(r => r.owner == b);
            if (!b.live) return;
            b.live = false;
            if (b.awoken) CallNamed(b, "OnDestroy");
            behaviours.Remove(b);
            starts.Remove(b);
            started.Remove(b);
        }

        static void Collect(GameObject go, List<GameObject> tree)
        {
            tree.Add(go);
            foreach (var ch in go.transform.children) Collect(ch.go, tree);
        }
    }
}
