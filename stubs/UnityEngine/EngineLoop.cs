// Stand-in for Unity's player loop (no Unity on this machine): the host and tests run frames with EngineLoop.Step().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineLoop
    {
        /// <summary>
        /// Each Step advances unscaled time by exactly this fixed amount, unlike Unity, where the
        /// length of a frame follows the real time that elapsed.
        /// </summary>
        public const float FrameTime = 0.02f;
        // The last exception a script threw (logged and swallowed, as Unity does).
        public static Exception LastError;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Object> destroyQueue = new List<Object>();
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int deferDepth;
        static bool inFrame;
        static float fixedAcc;

        internal class Invocation { public MonoBehaviour owner; public string method; public float due, rate; }

        public static void RegisterScene(string name, Action build) { SceneManager.scenes.Add((name, build)); }

        // Runs build with Awake/OnEnable held back until it has finished (as a scene's objects are
        // all set up before they wake); objects marked with MakePrefab inside stay asleep.
        public static void Build(Action build)
        {
            deferDepth++;
            try { build(); } finally { deferDepth--; }
            foreach (var go in objects.ToArray()) Awaken(go, false);
        }

        // A prefab: an object outside the world that only Instantiate copies (call inside Build).
        public static GameObject MakePrefab(GameObject go) { go.prefab = true; return go; }

        public static void Run(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameTime / 2;
            while (Time.unscaledTime < end) Step();
        }

        public static void Step()
        {
            inFrame = true;
            float dt = FrameTime * Time.timeScale;
            Time.frameCount++;
            Time.unscaledTime += FrameTime;
            Time.time += dt; Time.timeSinceLevelLoad += dt;
            Time.smoothDeltaTime = Time.frameCount == 1 ? dt : Time.smoothDeltaTime * 0.8f + dt * 0.2f;
            RunStarts();
            if (Time.timeScale > 0)
            {
                fixedAcc += dt;
                while (fixedAcc >= Time.fixedDeltaTime - 1e-6f)
                {
                    fixedAcc -= Time.fixedDeltaTime;
                    Time.deltaTime = Time.fixedDeltaTime;
                    Broadcast("FixedUpdate");
                    Rigidbody.Integrate();
                    Physics.Step();
                }
            }
            Time.deltaTime = dt;
            RunStarts();
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            Broadcast("LateUpdate");
            SceneManager.StepAsync();
            while (destroyQueue.Count > 0) { var o = destroyQueue[0]; destroyQueue.RemoveAt(0); DestroyNow(o); }
            Input.EndFrame();
            inFrame = false;
            SceneManager.LoadPending();
        }

        // The player window gains or loses focus: OnApplicationFocus(hasFocus) to every active behaviour.
        public static void SetFocus(bool hasFocus)
        {
            foreach (var b in behaviours.ToArray()) if (b.live) Send(b, "OnApplicationFocus", hasFocus);
        }

        internal static bool InFrame { get { return inFrame; } }

        public static void Reset()
        {
            foreach (var go in objects.ToArray()) if (go.transform.parent == null) DestroyNow(go);
            objects.Clear(); behaviours.Clear(); destroyQueue.Clear(); invokes.Clear(); coroutines.Clear();
            SceneManager.Reset();
            Time.Reset(); fixedAcc = 0; deferDepth = 0; LastError = null;
            Input.Reset();
            Physics.Reset();
        }

        static void RunStarts()
        {
            foreach (var b in behaviours.ToArray())
                if (b.live && !b.started && !b.destroyed) { b.started = true; Send(b, "Start"); }
        }

        static void Broadcast(string message)
        {
            // Behaviours get each message in the order they were added to the list, with no
            // sorting, so script execution order settings and DefaultExecutionOrder have no effect
            // here, unlike Unity.
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Send(b, message);
        }

        // Message methods by name, private ones too, found up the class chain.
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && m == null; t = t.BaseType)
                foreach (var mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethod) { m = mi; break; }
            return methods[(type, name)] = m;
        }

        internal static void Send(Component c, string message, object arg = null)
        {
            var m = FindMethod(c.GetType(), message);
            if (m == null) return;
            try
            {
                var r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message method that returns an IEnumerator is run as a coroutine here,
                // Update included, so an Update written that way starts a new coroutine every
                // frame; Unity reports an error for an Update written as a coroutine.
                if (r is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e, null);
            }
            catch (TargetInvocationException ex) { Fail(ex.InnerException); }
        }

        static void Fail(Exception e)
        {
            LastError = e;
            Console.Error.WriteLine(e);
        }

        // Brings each behaviour's Awake/OnEnable/OnDisable in line with its object's state.
        internal static void Sync(Behaviour b)
        {
            if (b.destroyed || deferDepth > 0 || b.go.IsPrefab) return;
            if (!b.go.activeInHierarchy)
            {
                if (b.live) { b.live = false; StopCoroutines(b); Send(b, "OnDisable"); }
                else StopCoroutines(b);
                return;
            }
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); if (b.destroyed) return; }
            bool want = b.enabledSelf && b.go.activeInHierarchy;
            if (want && !b.live) { b.live = true; Send(b, "OnEnable"); }
            else if (!want && b.live) { b.live = false; Send(b, "OnDisable"); }
        }

        static void StopCoroutines(Behaviour b) { foreach (var c in coroutines) if (c.owner == (object)b) c.done = true; }

        internal static void Awaken(GameObject go, bool children = true)
        {
            if (deferDepth > 0 || go.destroyed) return;
            foreach (var c in go.components.ToArray()) if (c is Behaviour b) Sync(b);
            if (children) foreach (var t in go.transform.children.ToArray()) Awaken(t.gameObject);
        }

        internal static void DestroyNow(Object o)
        {
            if (o == null) return;
            if (o is GameObject go)
            {
                foreach (var t in go.transform.children.ToArray()) DestroyNow(t.gameObject);
                foreach (var c in go.components.ToArray()) if (!(c is Transform)) DestroyNow(c);
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                go.transform.destroyed = true;
                objects.Remove(go);
            }
            else if (o is Component c)
            {
                if (c is Transform) { DestroyNow(c.go); return; }
                if (c is Behaviour b)
                {
                    if (b.live) { b.live = false; Send(b, "OnDisable"); }
                    if (b.awoken) Send(b, "OnDestroy");
                    behaviours.Remove(b);
                }
                c.go.components.Remove(c);
            }
            o.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine { owner = owner, method = method, routine = routine };
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void RunCoroutines()
        {
            foreach (var co in coroutines.ToArray())
                if (!co.done && co.frame != Time.frameCount) Advance(co);
            coroutines.RemoveAll(c => c.done);
        }

        static void Advance(Coroutine co)
        {
            co.frame = Time.frameCount;
            if (co.owner.destroyed) { co.done = true; return; }
            // The value the routine yields (Current) is never read, so WaitForSeconds,
            // WaitForFixedUpdate, a nested coroutine or null all resume on the next frame's
            // RunCoroutines, unlike Unity, which waits as each yield instruction asks.
            try { co.done = !co.routine.MoveNext(); }
            catch (Exception e) { Fail(e); co.done = true; }
        }

        static void RunInvokes()
        {
            foreach (var inv in invokes.ToArray())
            {
                if (!invokes.Contains(inv) || inv.due > Time.time + 1e-4f) continue;
                if (inv.owner.destroyed) { invokes.Remove(inv); continue; }
                if (inv.rate > 0) inv.due += inv.rate; else invokes.Remove(inv);
                var m = FindMethod(inv.owner.GetType(), inv.method);
                if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
                else Send(inv.owner, inv.method);
            }
        }
    }
}
