// Stand-in for Unity's player loop (stand-in only API): frames, life-cycle messages, coroutines, end-of-frame destruction.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>
        /// Every frame lasts exactly this long, so deltaTime and realtimeSinceStartup follow the
        /// frame count; Unity measures them from the wall clock.
        /// </summary>
        public const float FrameTime = 1f / 60;
        internal static readonly List<Component> live = new List<Component>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();

        /// <summary>Runs after time advances, before Start/Update (physics triggers).</summary>
        public static event Action EarlyUpdate;
        /// <summary>Runs after coroutines, before end-of-frame destruction (tweens, animator timers).</summary>
        public static event Action LateUpdate;

        public static void RunFrame()
        {
            Time.Advance();
            Input.NextFrame();
            Raise(EarlyUpdate);
            foreach (var c in live.ToArray())
                if (!c.started && c.enabledState && !c.destroyed)
                {
                    c.started = true;
                    if (Messages.Send(c, "Start") is IEnumerator routine) StartCoroutine((MonoBehaviour)c, routine);
                }
            // Only Start and Update are sent to components; Unity also calls their FixedUpdate and
            // LateUpdate methods, which this stub never calls.
            foreach (var c in live.ToArray())
                if (c.started && c.enabledState && !c.destroyed) Messages.Send(c, "Update");
            foreach (var co in coroutines.ToArray())
                if (!co.owner.gameObject.activeInHierarchy) co.done = true;
                else if (!co.done && co.lastFrame != Time.frameCount && co.Ready)
                {
                    co.lastFrame = Time.frameCount;
                    co.Step();
                }
            coroutines.RemoveAll(co => co.done);
            Raise(LateUpdate);
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in batch) DestroyNow(o);
            }
            live.RemoveAll(c => c.destroyed);
        }

        static void Raise(Action handlers)
        {
            foreach (Action h in handlers?.GetInvocationList() ?? Array.Empty<Delegate>())
            {
                try
                {
                    h();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                }
            }
        }

        public static void RunSeconds(float seconds)
        {
            for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--) RunFrame();
        }

        /// <summary>
        /// Unlike Unity's shutdown, components are neither disabled nor destroyed here, so
        /// OnDisable and OnDestroy are not sent.
        /// </summary>
        public static void Quit()
        {
            var all = live.Where(c => c.awoken && !c.destroyed).ToArray();
            foreach (var c in all) Messages.Send(c, "OnApplicationPause", true, true);
            foreach (var c in all) Messages.Send(c, "OnApplicationQuit");
        }

        /// <summary>Puts a freshly cloned tree into the scene: Awake and OnEnable where active.</summary>
        internal static void GoLive(GameObject root)
        {
            var comps = root.GetComponentsInChildren<Component>(true);
            foreach (var c in comps) c.gameObject.inScene = true;
            live.AddRange(comps);
            Refresh(root);
        }

        internal static void Register(Component c)
        {
            live.Add(c);
            Sync(c);
        }

        /// <summary>Brings the component's Awake/OnEnable/OnDisable state in line with its object and flag.</summary>
        internal static void Sync(Component c)
        {
            if (c.destroyed || !c.go.inScene) return;
            bool active = c.go.activeInHierarchy;
            if (active && !c.awoken)
            {
                c.awoken = true;
                Messages.Send(c, "Awake");
                if (c.destroyed) return;
            }
            active = c.go.activeInHierarchy;
            bool enabled = active && c.awoken && c.IsEnabled;
            if (enabled == c.enabledState) return;
            c.enabledState = enabled;
            if (!active) StopCoroutines(c);
            Messages.Send(c, enabled ? "OnEnable" : "OnDisable");
        }

        internal static void Refresh(GameObject go)
        {
            foreach (var c in go.components.ToArray()) Sync(c);
            foreach (var child in go.transform.children.ToArray()) Refresh(child.gameObject);
        }

        internal static void QueueDestroy(Object o)
        {
            if (o.destroyQueued) return;
            o.destroyQueued = true;
            destroyQueue.Add(o);
        }

        static void DestroyNow(Object o)
        {
            if (o.destroyed) return;
            if (o is GameObject go)
            {
                var comps = go.GetComponentsInChildren<Component>(true);
                foreach (var c in comps)
                    if (c.enabledState)
                    {
                        c.enabledState = false;
                        StopCoroutines(c);
                        Messages.Send(c, "OnDisable");
                    }
                foreach (var c in comps)
                    if (c.awoken) Messages.Send(c, "OnDestroy");
                foreach (var c in comps)
                {
                    c.destroyed = true;
                    c.gameObject.destroyed = true;
                }
                go.transform.SetParent(null);
            }
            else if (o is Component c && !(o is Transform))
            {
                if (c.enabledState)
                {
                    c.enabledState = false;
                    Messages.Send(c, "OnDisable");
                }
                StopCoroutines(c);
                if (c.awoken) Messages.Send(c, "OnDestroy");
                c.gameObject.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Component)) o.destroyed = true;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var co = new Coroutine(owner, routine) { lastFrame = Time.frameCount };
            coroutines.Add(co);
            co.Step();
            return co;
        }

        internal static void StopCoroutines(Component owner)
        {
            foreach (var co in coroutines)
                if (co.owner == (object)owner) co.done = true;
        }
    }

    /// <summary>Finds message methods by name up the class hierarchy, private ones included.</summary>
    internal static class Messages
    {
        static readonly Dictionary<(Type, string, int), MethodInfo> cache = new Dictionary<(Type, string, int), MethodInfo>();

        /// <summary>The method of that name taking arity (0 or 1) parameters, most derived first.</summary>
        internal static MethodInfo Find(Type type, string name, int arity = 0)
        {
            if (cache.TryGetValue((type, name, arity), out var found)) return found;
            for (var t = type; t != null && found == null; t = t.BaseType)
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == arity && !m.IsGenericMethod);
            return cache[(type, name, arity)] = found;
        }

        internal static object Send(object target, string name, object arg = null, bool withArg = false)
        {
            var m = Find(target.GetType(), name, withArg ? 1 : 0);
            if (m == null) return null;
            try
            {
                return m.Invoke(target, withArg ? new[] { arg } : null);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException);
                return null;
            }
        }
    }

    public static class Time
    {
        static double scaled, real;

        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time => (float)scaled;
        public static float realtimeSinceStartup => (float)real;
        public static int frameCount { get; private set; }
        internal static double scaledD => scaled;
        internal static double realD => real;

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = PlayerLoop.FrameTime;
            deltaTime = PlayerLoop.FrameTime * timeScale;
            scaled += deltaTime;
            real += unscaledDeltaTime;
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly IEnumerator routine;
        internal bool done;
        internal int lastFrame;
        double scaledUntil = -1, realUntil = -1;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            this.routine = routine;
        }

        internal bool Ready => Time.scaledD >= scaledUntil - 1e-6 && Time.realD >= realUntil - 1e-6;

        internal void Step()
        {
            scaledUntil = realUntil = -1;
            bool moved;
            try
            {
                moved = routine.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                done = true;
                return;
            }
            // Only WaitForSeconds and WaitForSecondsRealtime delay the routine; any other yielded
            // value, a nested Coroutine or IEnumerator included, resumes it on the next frame,
            // whereas Unity waits for a nested routine to finish.
            if (!moved) done = true;
            else if (routine.Current is WaitForSeconds w) scaledUntil = Time.scaledD + w.seconds;
            else if (routine.Current is WaitForSecondsRealtime r) realUntil = Time.realD + r.seconds;
        }
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForSecondsRealtime
    {
        internal readonly float seconds;
        public WaitForSecondsRealtime(float time) { seconds = time; }
    }

    /// <summary>
    /// Treated like yield null in this stub: the routine resumes in the next frame's coroutine
    /// pass, whereas Unity resumes it at the end of the current frame.
    /// </summary>
    public sealed class WaitForEndOfFrame { }
}
