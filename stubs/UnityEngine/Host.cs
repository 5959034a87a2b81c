// Stand-in for Unity's UnityEngine (the engine loop): in Unity the engine runs the frames; here a
// program or a test drives them through Host (not a Unity type): frames, simulated time, the
// main-thread queue, background work, IMGUI presses and touches, and a full reset for tests.
// Also Debug and Time, which print and count through it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
    public static class Host
    {
        /// <summary>Simulated seconds per frame.</summary>
        public static float FrameStep = 0.02f;

        /// <summary>Every line printed by the stand-ins.</summary>
        public static readonly List<string> Output = new List<string>();

        /// <summary>What the last OnGUI pass drew: labels as their text, buttons as "[N] text".</summary>
        public static List<string> Drawn { get; private set; } = new List<string>();

        /// <summary>The LayerMask table (Unity's project settings); the host may add layers.</summary>
        public static Dictionary<string, int> Layers = DefaultLayers();

        /// <summary>Raised at the end of Reset: other stand-ins clear their static state there.</summary>
        public static event Action OnReset;

        // The world: every live Object, the scene's objects in creation order, the attached
        // behaviours, their timers and coroutines.
        internal static readonly HashSet<Object> all = new HashSet<Object>();
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static int frame;

        static readonly object gate = new object();
        static readonly List<(int gen, Action action, bool work)> queue = new List<(int, Action, bool)>();
        static int generation, pending;
        static List<string> drawing = new List<string>();
        static int buttons, press, nextPress;

        static Dictionary<string, int> DefaultLayers() => new Dictionary<string, int>
            { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };

        /// <summary>Writes the line to the console and to Output; any thread.</summary>
        public static void Print(string line)
        {
            lock (Output)
            {
                Console.WriteLine(line);
                Output.Add(line);
            }
        }

        /// <summary>In the next OnGUI pass, button number n (1-based, in draw order) returns true once.</summary>
        public static void Press(int n) => nextPress = n;

        /// <summary>Next frame only: one touch with that phase; Input.mousePosition = pos (stays).</summary>
        public static void Touch(Vector2 pos, TouchPhase phase)
        {
            Input.next = new Touch { position = pos, phase = phase };
            Input.mousePosition = pos;
        }

        /// <summary>Marks one piece of background work pending; returns the world's generation.</summary>
        public static int BeginWork()
        {
            lock (gate) { pending++; return generation; }
        }

        /// <summary>Any thread: runs onMainThread next frame, then the work is no longer pending. Dropped after a Reset.</summary>
        public static void EndWork(int generation, Action onMainThread)
        {
            lock (gate)
                if (generation == Host.generation)
                    queue.Add((generation, onMainThread, true));
        }

        /// <summary>Any thread: runs a at the start of the next frame.</summary>
        public static void Post(Action a)
        {
            lock (gate) queue.Add((generation, a, false));
        }

        public static int Pending { get { lock (gate) return pending; } }

        /// <summary>One frame: queue, timers, coroutines, Start then Update, then the OnGUI pass.</summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = FrameStep;
            Time.now += FrameStep * Time.timeScale;
            Input.current = Input.next;
            Input.next = null;
            RunQueue();
            RunTimers();
            RunCoroutines();
            MonoBehaviour[] snapshot = behaviours.ToArray();
            foreach (MonoBehaviour b in snapshot)
                Lifecycle(b, null);
            foreach (MonoBehaviour b in snapshot)
                Lifecycle(b, "Update");
            drawing = new List<string>();
            buttons = 0;
            press = nextPress;
            nextPress = 0;
            foreach (MonoBehaviour b in behaviours.ToArray())
                Lifecycle(b, "OnGUI");
            Drawn = drawing;
            press = 0;
            Input.current = null;
        }

        /// <summary>Frames covering that much simulated time.</summary>
        public static void Run(float seconds)
        {
            for (int n = (int)Math.Ceiling(seconds / FrameStep - 1e-4); n > 0; n--)
                Frame();
        }

        /// <summary>
        /// At least 1 simulated second, then until nothing is pending or running (background work,
        /// queued actions, one-shot timers, repeating timers under 1 s, coroutines: those of objects
        /// active in the hierarchy), or maxSeconds of simulated time passed. Frames that wait on
        /// background work sleep 5 ms and do not count toward maxSeconds; that wait is bounded to ~15 s.
        /// </summary>
        public static void Settle(float maxSeconds = 10)
        {
            double ran = 0, counted = 0;
            var waited = new System.Diagnostics.Stopwatch();
            while (true)
            {
                if (Pending > 0)
                {
                    waited.Start();
                    Thread.Sleep(5);
                    Frame();
                    waited.Stop();
                }
                else
                {
                    Frame();
                    counted += FrameStep;
                }
                ran += FrameStep;
                if ((ran >= 1 - 1e-6 && !Busy()) || counted >= maxSeconds - 1e-6 || waited.Elapsed.TotalSeconds > 15)
                    return;
            }
        }

        /// <summary>Destroys every Object and puts all the engine's state back to the start (for tests).</summary>
        public static void Reset()
        {
            Object[] everything;
            lock (all)
            {
                everything = new Object[all.Count];
                all.CopyTo(everything);
                all.Clear();
            }
            foreach (Object o in everything)
                o.destroyed = true;
            objects.Clear();
            behaviours.Clear();
            timers.Clear();
            coroutines.Clear();
            lock (gate)
            {
                queue.Clear();
                pending = 0;
                generation++;
            }
            lock (Output) Output.Clear();
            Drawn = new List<string>();
            press = nextPress = 0;
            Input.current = Input.next = null;
            Input.mousePosition = new Vector3(0, 0, 0);
            Layers = DefaultLayers();
            Time.now = 0;
            Time.deltaTime = 0;
            Time.timeScale = 1;
            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            PlayerPrefs.Unload();
            OnReset?.Invoke();
        }

        // ---- inside the engine ----

        static bool Active(MonoBehaviour b) => b.gameObject is not null && b.gameObject.activeInHierarchy;

        /// <summary>Start once (when method is null), else Start if not yet, then that method; for enabled, awake behaviours on active objects.</summary>
        static void Lifecycle(MonoBehaviour b, string method)
        {
            if (b.destroyed || !b.awake || !b.enabled || !Active(b))
                return;
            if (!b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
            if (method != null && !b.destroyed && b.enabled && Active(b))
                Send(b, method);
        }

        internal static void Awake(MonoBehaviour b)
        {
            if (b.awake || b.destroyed)
                return;
            b.awake = true;
            Send(b, "Awake");
        }

        static bool Busy()
        {
            lock (gate)
                if (pending > 0 || queue.Count > 0)
                    return true;
            foreach (Timer t in timers)
                if (!t.dead && !t.owner.destroyed && Active(t.owner) && (!t.repeat || t.rate < 1))
                    return true;
            foreach (Coroutine c in coroutines)
                if (!c.done && !c.owner.destroyed && Active(c.owner))
                    return true;
            return false;
        }

        static void RunQueue()
        {
            (int gen, Action action, bool work)[] items;
            lock (gate)
            {
                items = queue.ToArray();
                queue.Clear();
            }
            foreach (var q in items)
            {
                lock (gate)
                    if (q.gen != generation)
                        continue;
                try { q.action(); }
                catch (Exception e) { Report(e); }
                finally
                {
                    if (q.work)
                        lock (gate)
                            if (q.gen == generation)
                                pending--;
                }
            }
        }

        static void RunTimers()
        {
            foreach (Timer t in timers.ToArray())
            {
                if (t.owner.destroyed)
                    t.dead = true;
                if (t.dead || !Active(t.owner) || Time.now + 1e-6 < t.due)
                    continue;
                if (t.repeat && t.rate > 0)
                    t.due += t.rate;
                else
                    t.dead = true;
                MethodInfo m = Method(t.owner.GetType(), t.method);
                if (m != null)
                    Call(t.owner, m, null);
                else
                {
                    Print("Error: Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
                    t.dead = true;
                }
            }
            timers.RemoveAll(t => t.dead);
        }

        static void RunCoroutines()
        {
            foreach (Coroutine c in coroutines.ToArray())
            {
                if (c.owner.destroyed)
                    c.done = true;
                if (!c.done && Active(c.owner) && c.startFrame != frame)
                    Step(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        /// <summary>
        /// Runs the coroutine to its next yield. Any yielded value waits one frame; a yielded
        /// IEnumerator runs inside it at once; a yielded Coroutine or WWW is waited for until done.
        /// </summary>
        internal static void Step(Coroutine c)
        {
            while (!c.done)
            {
                if (c.wait != null)
                {
                    if (!c.wait())
                        return;
                    c.wait = null;
                }
                IEnumerator top = c.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    Report(e);
                    c.done = true;
                    return;
                }
                if (!more)
                {
                    c.stack.Pop();
                    c.done = c.stack.Count == 0;
                    continue;
                }
                object yielded = top.Current;
                if (yielded is IEnumerator inner)
                {
                    c.stack.Push(inner);
                    continue;
                }
                if (yielded is Coroutine other)
                    c.wait = () => other.done;
                else if (yielded is WWW www)
                    c.wait = () => www.isDone;
                return;
            }
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        /// <summary>The parameterless instance method of that name, most derived type first (cached).</summary>
        internal static MethodInfo Method(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out MethodInfo m))
                return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethod(name, Declared, null, Type.EmptyTypes, null);
            return methods[(type, name)] = m;
        }

        /// <summary>
        /// For SendMessage: with a value, a one-parameter method that takes it (else a parameterless
        /// one); without, a parameterless one. Most derived type first.
        /// </summary>
        internal static MethodInfo Message(Type type, string name, bool hasValue, object value)
        {
            MethodInfo none = null;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name != name || m.ContainsGenericParameters)
                        continue;
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 0 && none == null)
                        none = m;
                    Type p = ps.Length == 1 ? ps[0].ParameterType : null;
                    if (hasValue && p != null && (value == null ? !p.IsValueType || Nullable.GetUnderlyingType(p) != null : p.IsInstanceOfType(value)))
                        return m;
                }
                if (!hasValue && none != null)
                    return none;
            }
            return none;
        }

        internal static void Send(Object target, string name)
        {
            MethodInfo m = Method(target.GetType(), name);
            if (m != null)
                Call(target, m, null);
        }

        /// <summary>Calls a script's method; an exception is logged, as Unity does, and play goes on.</summary>
        internal static void Call(Object target, MethodInfo m, object[] args)
        {
            try { m.Invoke(target, args); }
            catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
        }

        internal static void Report(Exception e) => Print("Error: " + e);

        internal static bool GuiButton(string text)
        {
            int n = ++buttons;
            drawing.Add("[" + n + "] " + text);
            if (n != press)
                return false;
            press = 0;
            return true;
        }

        internal static void GuiLabel(string text) => drawing.Add(text);
    }

    /// <summary>A pending Invoke / InvokeRepeating.</summary>
    internal class Timer
    {
        public MonoBehaviour owner;
        public string method;
        public double due;
        public float rate;
        public bool repeat, dead;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Print(Text(message));
        public static void LogError(object message) => Host.Print("Error: " + Text(message));
        public static void LogWarning(object message) => Host.Print("Warning: " + Text(message));
        static string Text(object message) => message == null ? "Null" : message.ToString();
    }

    /// <summary>Simulated time: advanced by Host.Frame, not the wall clock.</summary>
    public static class Time
    {
        internal static double now;
        public static float time => (float)now;
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }
}
