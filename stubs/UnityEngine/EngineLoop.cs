// Stand-in only: the engine's frame loop. Step(seconds) runs one frame: time, scene loads, Start, Update,
// coroutines, invokes, tweens, LateUpdate, end-of-frame coroutines and destroys. Run() steps until Application.Quit.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Nothing runs until the host calls Step or Run, and each frame is a fixed step of the seconds
    /// given rather than measured time. Besides the engine messages, a frame also runs the Schedule
    /// timers and the Frame event, which have no Unity counterpart; Reset and TypeNamed also exist
    /// only here.
    /// </summary>
    public static class EngineLoop
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Coroutine> endOfFrame = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly List<(float at, Action action)> timers = new List<(float, Action)>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        internal static readonly List<Action> pendingLoads = new List<Action>();

        /// <summary>Called once a frame after the coroutines; the tween stand-in runs here.</summary>
        public static event Action<float> Frame;
        public static float FrameSeconds = 1f / 30f;

        /// <summary>What each scene holds: root objects by path ("Canvas/Root") with their component types. The host fills it.</summary>
        public static readonly Dictionary<string, List<(string path, Type[] components)>> Scenes = new Dictionary<string, List<(string, Type[])>>();
        /// <summary>What each prefab path under Resources holds: the component types of its root. The host fills it.</summary>
        public static readonly Dictionary<string, Type[]> Prefabs = new Dictionary<string, Type[]>();
        /// <summary>What a scene object ("scene:path") or a prefab holds beyond its root's components, one part a line
        /// (children, lists, references, values: see Layout). The host fills it.</summary>
        public static readonly Dictionary<string, List<string>> Layouts = new Dictionary<string, List<string>>();
        /// <summary>The kind of art at a path, for loads that name no type (an atlas, say). The host fills it.</summary>
        public static readonly Dictionary<string, Type> Assets = new Dictionary<string, Type>();
        public static string ResourcesFolder = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");

        public static void AddScene(string scene, string path, params Type[] components)
        {
            if (!Scenes.TryGetValue(scene, out var l)) Scenes[scene] = l = new List<(string, Type[])>();
            l.Add((path, components));
        }

        /// <summary>A type by its full name, or by its name alone among the engine's and the program's types.</summary>
        public static Type TypeNamed(string name)
        {
            if (typeNames.TryGetValue(name, out var known)) return known;
            var assemblies = AppDomain.CurrentDomain.GetAssemblies();
            var t = assemblies.Select(a => a.GetType(name)).FirstOrDefault(x => x != null)
                ?? typeof(Object).Assembly.GetTypes().FirstOrDefault(x => x.Name == name && x.IsPublic)
                ?? assemblies.Where(a => a.GetName().Name == "Game").SelectMany(a => a.GetTypes()).FirstOrDefault(x => x.Name == name);
            return typeNames[name] = t ?? throw new ArgumentException("no type " + name);
        }
        static readonly Dictionary<string, Type> typeNames = new Dictionary<string, Type>();

        internal static void Register(GameObject go) => objects.Add(go);
        internal static void Unregister(GameObject go) => objects.Remove(go);
        internal static IEnumerable<GameObject> SceneObjects() => objects.Where(o => !o.destroyed && !o.isAsset).ToArray();
        internal static void QueueDestroy(Object o) { if (!destroyQueue.Contains(o)) destroyQueue.Add(o); }
        internal static void Schedule(float at, Action a) => timers.Add((at, a));

        /// <summary>Runs frames until Application.Quit is called, or until maxFrames when given.</summary>
        public static void Run(int maxFrames = -1)
        {
            var clock = System.Diagnostics.Stopwatch.StartNew();
            for (int i = 0; !Application.quitting && (maxFrames < 0 || i < maxFrames); i++)
            {
                var start = clock.Elapsed.TotalSeconds;
                Step(FrameSeconds);
                // Time advances by FrameSeconds every frame however long Step took; a slow frame
                // only loses its sleep, where Unity would give the next frame a larger deltaTime.
                var left = FrameSeconds - (clock.Elapsed.TotalSeconds - start);
                if (left > 0) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(left));
            }
        }

        public static void Step(float seconds, int frames)
        {
            for (int i = 0; i < frames; i++) Step(seconds);
        }

        public static void Step(float seconds)
        {
            Time.Advance(seconds);
            while (pendingLoads.Count > 0) { var a = pendingLoads[0]; pendingLoads.RemoveAt(0); a(); }
            Life.RunStarts();
            // Only Update and LateUpdate are sent; there is no FixedUpdate step, unlike Unity,
            // which runs FixedUpdate at its fixed timestep before Update.
            Each("Update");
            foreach (var (at, action) in timers.Where(t => t.at <= Time.time).ToArray()) { timers.Remove((at, action)); action(); }
            RunInvokes();
            RunCoroutines(coroutines, false);
            Frame?.Invoke(seconds);
            Life.RunStarts();
            Each("LateUpdate");
            RunCoroutines(endOfFrame, true);
            FlushDestroys();
        }

        internal static void FlushDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var batch = destroyQueue.ToArray(); destroyQueue.Clear();
                foreach (var o in batch) if (!Object.IsNull(o)) o.DestroyNow();
            }
        }

        static void Each(string message)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb && !mb.destroyed && mb.enabled && Life.started.Contains(mb) && go.activeInHierarchy)
                        Life.Call(mb, message);
            }
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            var c = new Coroutine(owner, routine, methodName);
            c.Advance();
            if (!c.done) Queue(c);
            return c;
        }

        static void Queue(Coroutine c)
        {
            if (c.Waiting is WaitForEndOfFrame) endOfFrame.Add(c); else coroutines.Add(c);
        }

        static void RunCoroutines(List<Coroutine> list, bool endFrame)
        {
            var batch = list.ToArray(); list.Clear();
            foreach (var c in batch)
            {
                if (c.done) continue;
                if (!endFrame && !c.Ready()) { coroutines.Add(c); continue; }
                c.Advance();
                if (!c.done) Queue(c);
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines.Concat(endOfFrame).Where(c => c.Owner == owner && which(c)).ToArray()) c.done = true;
        }

        sealed class InvokeEntry { public MonoBehaviour Owner; public string Method; public float At; public float Repeat; }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float repeat)
            => invokes.Add(new InvokeEntry { Owner = owner, Method = method, At = Time.time + Math.Max(0f, delay), Repeat = repeat });
        internal static void CancelInvokes(MonoBehaviour owner, string method) => invokes.RemoveAll(i => i.Owner == owner && (method == null || i.Method == method));

        static void RunInvokes()
        {
            foreach (var i in invokes.Where(i => i.At <= Time.time).ToArray())
            {
                if (i.Owner.destroyed) { invokes.Remove(i); continue; }
                if (i.Repeat > 0f) i.At += i.Repeat; else invokes.Remove(i);
                if (i.Owner.isActiveAndEnabled || i.Repeat <= 0f) Life.Call(i.Owner, i.Method);
            }
        }

        /// <summary>Stand-in only: forgets every object, coroutine, timer, table and setting, for a new test.</summary>
        public static void Reset()
        {
            foreach (var go in objects.ToArray()) go.DestroyNow();
            objects.Clear(); coroutines.Clear(); endOfFrame.Clear(); destroyQueue.Clear(); timers.Clear(); invokes.Clear(); pendingLoads.Clear();
            Life.awoken.Clear(); Life.started.Clear(); Life.startPending.Clear();
            Scenes.Clear(); Prefabs.Clear(); Layouts.Clear(); Assets.Clear(); Resources.Forget();
            Frame = null;
            Application.quitting = false;
            Time.Reset();
            SceneManagement.SceneManager.Reset();
            PlayerPrefs.Forget();
        }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour Owner;
        internal readonly IEnumerator Root;
        internal readonly string MethodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object Waiting;
        float waitUntil;
        int queuedFrame;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            Owner = owner; Root = routine; MethodName = methodName; stack.Push(routine);
        }

        internal bool Ready()
        {
            switch (Waiting)
            {
                case WaitForSeconds w: return Time.time >= waitUntil;
                case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= waitUntil;
                case Coroutine c: return c.done;
                case AsyncOperation op: return op.isDone;
                case CustomYieldInstruction cy: return !cy.keepWaiting;
                default: return queuedFrame < Time.frameCount;
            }
        }

        internal void Advance()
        {
            Waiting = null;
            while (!done)
            {
                if (Object.IsNull(Owner)) { done = true; return; }
                if (stack.Count == 0) { done = true; return; }
                var top = stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception ex) { Debug.LogException(ex); done = true; return; }
                if (!moved) { stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
                if (y is CustomYieldInstruction cy && !cy.keepWaiting) continue;
                Waiting = y;
                queuedFrame = Time.frameCount;
                if (y is WaitForSeconds w) waitUntil = Time.time + w.seconds;
                if (y is WaitForSecondsRealtime wr) waitUntil = Time.realtimeSinceStartup + wr.waitTime;
                return;
            }
        }
    }

    public sealed class WaitForSeconds : YieldInstruction { internal float seconds; public WaitForSeconds(float seconds) { this.seconds = seconds; } }
    public sealed class WaitForEndOfFrame : YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }
    public sealed class WaitForSecondsRealtime : CustomYieldInstruction
    {
        public float waitTime; readonly float until;
        public WaitForSecondsRealtime(float time) { waitTime = time; until = Time.realtimeSinceStartup + time; }
        public override bool keepWaiting => Time.realtimeSinceStartup < until;
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool done;
        public bool isDone => done;
        /// <summary>
        /// A plain event here: a handler added after Finish never runs, whereas Unity calls a
        /// handler added to an already completed operation at once.
        /// </summary>
        public event Action<AsyncOperation> completed;
        internal void Finish() { done = true; completed?.Invoke(this); }
    }

    public static class Time
    {
        public static float time { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float timeScale { get; set; } = 1f;
        public static float realtimeSinceStartup { get; private set; }
        public static int frameCount { get; private set; }

        internal static void Advance(float seconds)
        {
            // realtimeSinceStartup and unscaledTime follow the stepped seconds, not the wall clock
            // as in Unity, and deltaTime is not capped by a maximum delta as Unity caps it.
            unscaledDeltaTime = seconds; unscaledTime += seconds; realtimeSinceStartup += seconds;
            deltaTime = seconds * timeScale; time += deltaTime; frameCount++;
        }
        internal static void Reset() { time = unscaledTime = deltaTime = unscaledDeltaTime = realtimeSinceStartup = 0f; frameCount = 0; timeScale = 1f; }
    }
}
