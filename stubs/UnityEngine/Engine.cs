// Stand-in for UnityEngine (Unity 2018): the player loop (Engine, not a Unity class), Time, coroutines and their
// yield instructions. Written from the project's callers and the shared contract; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The stand-in's player loop: builds nothing itself, runs frames over the scene's objects.</summary>
    public static class Engine
    {
        static readonly List<GameObject> _scene = new List<GameObject>();
        static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        static readonly List<KeyValuePair<Object, double>> _destroyQueue = new List<KeyValuePair<Object, double>>();
        static readonly Dictionary<string, Dictionary<Type, MethodInfo>> _methods = new Dictionary<string, Dictionary<Type, MethodInfo>>();

        public static TextWriter Output { get; set; } = Console.Out;
        public static string ResourcesRoot
        {
            get { return Path.Combine(AppContext.BaseDirectory, "Resources"); }
        }

        internal static IEnumerable<GameObject> SceneObjects { get { return _scene.Where(g => !g.destroyed).ToList(); } }

        #region Frames
        /// <summary>One frame: time, Start, Update, coroutines, LateUpdate, end-of-frame coroutines, destruction.</summary>
        public static void Frame()
        {
            Time.Advance();
            List<MonoBehaviour> behaviours = Behaviours();
            foreach (var mb in behaviours)
                if (mb.live && !mb.started)
                {
                    mb.started = true;
                    if (Call(mb, "Start") is IEnumerator routine && mb.live) mb.StartCoroutine(routine);
                }
            foreach (var mb in behaviours) if (mb.live && mb.started) Call(mb, "Update");
            foreach (var c in _coroutines.ToList()) if (!c.done && Ready(c)) Step(c);
            foreach (var mb in behaviours) if (mb.live && mb.started) Call(mb, "LateUpdate");
            foreach (var c in _coroutines.Where(c => c.wait is WaitForEndOfFrame).ToList()) if (!c.done) Step(c);

            foreach (var pair in _destroyQueue.ToList())
                if (pair.Value <= Time.timeD + 1e-6)
                {
                    _destroyQueue.Remove(pair);
                    pair.Key.DestroyNow(true);
                }
            _coroutines.RemoveAll(c => c.done);
            _scene.RemoveAll(g => g.destroyed);
        }
        public static void Frames(int n) { for (int i = 0; i < n; i++) Frame(); }

        /// <summary>Destroys every object (no callbacks) and starts afresh: time, coroutines, pending destroys, cached prefabs.</summary>
        public static void Reset()
        {
            foreach (var g in _scene.ToList()) g.DestroyNow(false);
            _scene.Clear();
            _coroutines.Clear();
            _destroyQueue.Clear();
            PrefabJson.ClearCache();
            Time.Reset();
        }

        /// <summary>Destroys every scene object that is not DontDestroyOnLoad (OnDisable/OnDestroy run).</summary>
        public static void UnloadScene()
        {
            foreach (var g in SceneObjects)
                if (!g.destroyed && g.transform.parent == null && !g.dontDestroyOnLoad) g.DestroyNow(true);
            _scene.RemoveAll(g => g.destroyed);
        }

        static List<MonoBehaviour> Behaviours()
        {
            return _scene.Where(g => !g.destroyed).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }
        #endregion

        #region Scene membership and callbacks
        internal static void Register(GameObject go) { _scene.Add(go); }

        /// <summary>Puts a built tree (prefab copy, JSON build) into the scene: Awake/OnEnable for its active behaviours.</summary>
        internal static void EnterScene(GameObject root)
        {
            List<GameObject> tree = root.Tree();
            foreach (var g in tree) if (!g.inScene) { g.inScene = true; Register(g); }
            foreach (var g in tree) if (!g.destroyed && g.activeInHierarchy) g.RefreshBehaviours();
        }

        internal static void QueueDestroy(Object obj, float delay)
        {
            _destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.timeD + delay));
        }

        /// <summary>Calls a lifecycle method (any access, found on the type or its bases); an exception is printed, as Unity logs it.</summary>
        internal static object Call(MonoBehaviour mb, string method)
        {
            MethodInfo m = FindMethod(mb.GetType(), method);
            if (m == null) return null;
            try { return m.Invoke(mb, null); }
            catch (TargetInvocationException e) { LogException(e.InnerException); return null; }
        }

        static MethodInfo FindMethod(Type type, string name)
        {
            Dictionary<Type, MethodInfo> byType;
            if (!_methods.TryGetValue(name, out byType)) _methods[name] = byType = new Dictionary<Type, MethodInfo>();
            MethodInfo found;
            if (byType.TryGetValue(type, out found)) return found;
            for (Type t = type; t != null && found == null && t != typeof(MonoBehaviour); t = t.BaseType)
                found = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return byType[type] = found;
        }

        /// <summary>Prints "Error: Type: message (in Class.Method)", naming the innermost method outside the .NET libraries.</summary>
        internal static void LogException(Exception e)
        {
            var methods = new StackTrace(e).GetFrames().Select(f => f.GetMethod()).Where(m => m?.DeclaringType != null).ToList();
            MethodBase where = methods.FirstOrDefault(m => !m.DeclaringType.Assembly.GetName().Name.StartsWith("System")) ?? methods.FirstOrDefault();
            Debug.LogError(e.GetType().Name + ": " + e.Message + (where == null ? "" : " (in " + where.DeclaringType?.Name + "." + where.Name + ")"));
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            var c = new Coroutine(owner, routine);
            _coroutines.Add(c);
            Step(c);
            return c;
        }

        /// <summary>Stops the owner's coroutines.</summary>
        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (var c in _coroutines) if (c.owner == owner) c.done = true;
        }

        static bool Ready(Coroutine c)
        {
            if (c.wait is WaitForEndOfFrame) return false;
            if (c.wait is Coroutine inner) return inner.done;
            if (c.waitFrame >= Time.frameCount) return false;
            if (c.wait is WaitForSeconds) return Time.timeD + 1e-6 >= c.resumeAt;
            if (c.wait is WaitForSecondsRealtime) return Time.realtimeD + 1e-6 >= c.resumeAt;
            return true;
        }

        /// <summary>Runs a coroutine to its next yield; nested enumerators run at once, as part of it.</summary>
        static void Step(Coroutine c)
        {
            while (!c.done)
            {
                IEnumerator top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count > 0) continue;
                    c.done = true;
                    foreach (var waiting in _coroutines.Where(w => w.wait == c && !w.done).ToList()) Step(waiting);
                    return;
                }
                object y = top.Current;
                if (y is IEnumerator nested) { c.stack.Push(nested); continue; }
                if (y is Coroutine inner && inner.done) continue;
                c.wait = y;
                c.waitFrame = Time.frameCount;
                if (y is WaitForSeconds w) c.resumeAt = Time.timeD + w.seconds;
                if (y is WaitForSecondsRealtime r) c.resumeAt = Time.realtimeD + r.waitTime;
                return;
            }
        }
        #endregion
    }

    public static class Time
    {
        internal const float Step = 1f / 30f;
        internal static double timeD, realtimeD;
        public static float timeScale { get; set; } = 1f;
        public static float deltaTime { get; private set; } = Step;
        public static int frameCount { get; private set; }
        public static float realtimeSinceStartup { get { return (float)realtimeD; } }

        internal static void Advance()
        {
            frameCount++;
            // deltaTime is a fixed step of 1/30 s times timeScale, so at timeScale 1 each frame
            // adds about 0.0333 s to the game time. Unity instead measures the real length of each
            // frame.
            deltaTime = Step * timeScale;
            timeD += deltaTime;
            // realtimeSinceStartup also moves by the fixed 1/30 s step each frame, whatever
            // timeScale is, and stays 0 until a frame runs. Unity instead reads the real clock.
            realtimeD += Step;
        }
        internal static void Reset()
        {
            timeD = realtimeD = 0;
            frameCount = 0;
            timeScale = 1f;
            deltaTime = Step;
        }
    }

    public class YieldInstruction { }
    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    /// <summary>
    /// Unity derives this class from CustomYieldInstruction, but here it stands alone. The loop
    /// recognises it only by its type, in Ready and Step.
    /// </summary>
    public class WaitForSecondsRealtime
    {
        public float waitTime { get; set; }
        public WaitForSecondsRealtime(float time) { waitTime = time; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object wait;
        internal int waitFrame;
        internal double resumeAt;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
    }
}
