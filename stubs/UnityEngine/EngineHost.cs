// Stand-in for the Unity engine: the player loop. The host program (the example, or a test) builds a scene,
// then calls Step once a frame; Reset clears the scene as a restart of the game would.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        internal enum Phase { Now, Update, EndOfFrame }

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Exceptions thrown by the scripts; the engine logs them and runs on.</summary>
        public static readonly List<Exception> Exceptions = new List<Exception>();

        /// <summary>Every root object of the scene, for a host that wants to look at it.</summary>
        public static IReadOnlyList<GameObject> Roots { get { return roots; } }

        /// <summary>Runs one frame: Start where due, Update, coroutines, LateUpdate, end of frame, destroys.</summary>
        public static void Step(float deltaTime)
        {
            // Used as given, with no cap; Unity limits Time.deltaTime to Time.maximumDeltaTime.
            Time.deltaTime = deltaTime * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.frameCount++;

            foreach (var b in Running())
                if (!b.started) { b.started = true; Send(b, "Start"); }
            foreach (var b in Running())
                if (b.started) Send(b, "Update");
            StepCoroutines(Phase.Update);
            foreach (var b in Running())
                if (b.started) Send(b, "LateUpdate");
            StepCoroutines(Phase.EndOfFrame);

            Input.EndFrame();
            // Destroys run after the end-of-frame coroutines, so those still see the destroyed
            // objects alive; Unity finishes destruction before rendering, so the objects are gone
            // by then.
            foreach (var o in pendingDestroy.ToList()) o.DestroyNow();
            pendingDestroy.Clear();
            behaviours.RemoveAll(b => b.destroyed);
        }

        /// <summary>Clears the scene, the clock and the input, and reads PlayerPrefs anew, as a new start of the game.</summary>
        public static void Reset()
        {
            foreach (var g in roots.ToList()) g.DestroyNow();
            roots.Clear();
            behaviours.Clear();
            coroutines.Clear();
            pendingDestroy.Clear();
            Exceptions.Clear();
            Time.time = 0;
            Time.timeScale = 1;
            Time.frameCount = 0;
            Input.EndFrame();
            PlayerPrefs.Reload();
        }

        static List<Behaviour> Running()
        {
            return behaviours.Where(b => !b.destroyed && b.awoken && b.enabled && b.gameObject.activeInHierarchy).ToList();
        }

        static void StepCoroutines(Phase phase)
        {
            foreach (var c in coroutines.ToList()) c.Step(phase);
            coroutines.RemoveAll(c => c.done);
        }

        internal static void Added(Behaviour b)
        {
            behaviours.Add(b);
            if (b.gameObject.activeInHierarchy) Wake(b);
        }

        static void Wake(Behaviour b)
        {
            if (!b.awoken) { b.awoken = true; Send(b, "Awake"); }
            if (b.enabled && !b.destroyed) Send(b, "OnEnable");
        }

        /// <summary>An object's place in the active hierarchy changed: Awake and OnEnable, or OnDisable and its coroutines stop.</summary>
        internal static void HierarchyChanged(GameObject go, bool nowActive, bool recursive = true)
        {
            var objects = recursive ? go.SelfAndDescendants().Where(g => g.activeSelf).ToList() : new List<GameObject> { go };
            foreach (var g in objects)
                foreach (var b in g.components.OfType<Behaviour>().ToList())
                {
                    if (nowActive) Wake(b);
                    else
                    {
                        if (b.awoken && b.enabled) Send(b, "OnDisable");
                        foreach (var c in coroutines) if (c.owner == b) c.done = true;
                    }
                }
        }

        internal static void Send(Behaviour b, string message)
        {
            var key = (b.GetType(), message);
            if (!messages.TryGetValue(key, out var method))
            {
                for (var t = b.GetType(); t != null && method == null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return;
            try
            {
                var result = method.Invoke(b, null);
                if (result is IEnumerator routine && b is MonoBehaviour mb) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { LogException(e.InnerException); }
        }

        internal static void LogException(Exception e)
        {
            Exceptions.Add(e);
            Debug.LogError(e);
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }

    /// <summary>A running coroutine: a stack of nested IEnumerators and what the top one waits for.</summary>
    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object waitingFor;
        float resumeTime;
        int resumeFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            this.owner = owner;
            stack.Push(routine);
        }

        bool Ready(EngineHost.Phase phase)
        {
            switch (waitingFor)
            {
                case null: return phase == EngineHost.Phase.Now || (phase == EngineHost.Phase.Update && Time.frameCount >= resumeFrame);
                case WaitForSeconds _: return phase == EngineHost.Phase.Update && Time.frameCount >= resumeFrame && Time.time >= resumeTime - 1e-5f;
                case WaitForEndOfFrame _: return phase == EngineHost.Phase.EndOfFrame;
                case WWW www: www.WaitDone(); return phase == EngineHost.Phase.Update;
                case Coroutine other: return phase == EngineHost.Phase.Update && other.done;
                default: return phase == EngineHost.Phase.Update && Time.frameCount >= resumeFrame;
            }
        }

        internal void Step(EngineHost.Phase phase)
        {
            if (done || owner.destroyed || !Ready(phase)) return;
            waitingFor = null;
            while (stack.Count > 0)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { EngineHost.LogException(e); done = true; return; }
                if (!more) { stack.Pop(); continue; }
                if (top.Current is IEnumerator nested) { stack.Push(nested); continue; }
                waitingFor = top.Current;
                resumeFrame = Time.frameCount + 1;
                if (waitingFor is WaitForSeconds w) resumeTime = Time.time + w.seconds;
                return;
            }
            done = true;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale = 1;
    }
}
