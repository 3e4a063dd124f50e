// Stand-in for the Unity player's loop: scene loading over the registered build list, the
// lifecycle messages, coroutines, Invoke timers, trigger messages and the frames. The example and
// the tests drive it: Frame(dt), Run(seconds), Reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Each Frame advances the clock and performs a pending scene load, then lets the ads complete.
    /// It then sends Start, the trigger messages, FixedUpdate and Update, runs due Invoke timers
    /// and coroutine steps, and sends LateUpdate. Awake, OnEnable and OnDisable come from
    /// UpdateState whenever a change reaches it while suspend is zero. Messages are found by
    /// reflection and cached per type and name.
    /// </summary>
    public static class Host
    {
        internal class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public double due;
            public float interval;
            public bool cancelled;
            public Coroutine coroutine;
        }

        internal static readonly List<GameObject> scene = new List<GameObject>();
        internal static readonly List<Timer> timers = new List<Timer>();
        internal static int suspend;
        internal static double time;
        internal static int frame;
        internal static int activeScene = -1, pendingScene = -1;
        static HashSet<(Collider, Collider)> overlaps = new HashSet<(Collider, Collider)>();

        /// <summary>The build list: index to the method that builds that scene.</summary>
        public static Action[] buildList = new Action[0];

        public static void Run(float seconds)
        {
            for (int i = 0, n = (int)Math.Round(seconds * 60); i < n; i++) Frame(1f / 60);
        }

        public static void Frame(float dt)
        {
            frame++;
            time += dt;
            Time.deltaTime = dt;
            if (pendingScene >= 0) Load();
            ConsoliAds.Instance.Complete();
            foreach (MonoBehaviour mb in Live().Where(b => !b.started).ToList())
            {
                if (!mb.isOn) continue;
                mb.started = true;
                Call(mb, "Start", null);
            }
            Triggers();
            // FixedUpdate runs once per frame with the frame's dt, after the trigger messages.
            // Unity steps it at its fixed timestep, zero or more times a frame, and sends trigger
            // messages after it.
            Send("FixedUpdate");
            Send("Update");
            foreach (Timer t in timers.ToList())
            {
                if (t.cancelled || t.owner.destroyed || t.due > time + 1e-6) continue;
                if (t.coroutine != null)
                {
                    if (t.coroutine.frame == frame) continue;
                    timers.Remove(t);
                    Step(t.owner, t.coroutine);
                    continue;
                }
                if (t.interval < 0) t.cancelled = true;
                else t.due += t.interval;
                Call(t.owner, t.method, null);
            }
            timers.RemoveAll(t => t.cancelled || t.owner.destroyed);
            Send("LateUpdate");
        }

        /// <summary>A new launch: empties the scene, keeps prefs in memory and empties them, forgets the ads' state, assets, time and a pending load.</summary>
        public static void Reset()
        {
            Clear();
            PlayerPrefs.KeepIn(null);
            ConsoliAds.Instance.Reset();
            Resources.assets.Clear();
            time = 0;
            frame = 0;
            activeScene = pendingScene = -1;
            Application.quitting = false;
        }

        static void Load()
        {
            Clear();
            overlaps.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            suspend++;
            buildList[activeScene]();
            var all = Live().ToList();
            foreach (MonoBehaviour mb in all.Where(b => b.gameObject.activeInHierarchy && !b.awoken))
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            suspend--;
            foreach (MonoBehaviour mb in all) UpdateState(mb);
        }

        // Unloading a scene: every object is destroyed; a script that fails while it shuts down is
        // logged, as the player logs it, and the unload goes on.
        static void Clear()
        {
            tearingDown = true;
            foreach (GameObject g in scene.Where(g => g.transform.parent == null).ToList()) Object.Destroy(g);
            tearingDown = false;
            scene.Clear();
            timers.Clear();
            overlaps.Clear();
        }

        static bool tearingDown;

        static IEnumerable<MonoBehaviour> Live() => scene.SelectMany(g => g.components.OfType<MonoBehaviour>());

        static void Send(string message)
        {
            foreach (MonoBehaviour mb in Live().ToList())
            {
                if (mb.isOn && mb.started) Call(mb, message, null);
            }
        }

        /// <summary>
        /// Colliders here are spheres of their radius and need no Rigidbody, and OnTriggerExit is
        /// never sent, unlike Unity.
        /// </summary>
        static void Triggers()
        {
            var colliders = scene.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToList();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
                    if (Vector3.Distance(a.transform.position, b.transform.position) >= a.radius + b.radius) continue;
                    now.Add((a, b));
                    if (!overlaps.Contains((a, b))) Touch(a, b, "OnTriggerEnter");
                    Touch(a, b, "OnTriggerStay");
                }
            }
            overlaps = now;
        }

        static void Touch(Collider a, Collider b, string message)
        {
            // As in Unity, a disabled script still gets them.
            foreach (MonoBehaviour mb in a.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Call(mb, message, b);
            foreach (MonoBehaviour mb in b.gameObject.components.OfType<MonoBehaviour>().ToList()) if (!mb.destroyed) Call(mb, message, a);
        }

        /// <summary>Brings every behaviour under the object up to date with its active and enabled state.</summary>
        internal static void Refresh(GameObject go)
        {
            if (suspend > 0) return;
            var all = new List<GameObject>();
            go.Collect(all);
            foreach (MonoBehaviour mb in all.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList()) UpdateState(mb);
        }

        internal static void UpdateState(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed) return;
            bool active = mb.gameObject.activeInHierarchy;
            if (active && !mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake", null);
            }
            if (!active)
            {
                // As in Unity, deactivating the object stops its coroutines; disabling the script does not.
                foreach (Timer t in timers.Where(t => t.owner == mb && t.coroutine != null)) t.cancelled = true;
            }
            bool on = active && mb.enabled && mb.gameObject.activeInHierarchy;
            if (on == mb.isOn) return;
            mb.isOn = on;
            Call(mb, on ? "OnEnable" : "OnDisable", null);
        }

        internal static void Shutdown(IList<MonoBehaviour> behaviours)
        {
            foreach (MonoBehaviour mb in behaviours.Where(b => b.isOn))
            {
                mb.isOn = false;
                Call(mb, "OnDisable", null);
            }
            foreach (MonoBehaviour mb in behaviours.Where(b => b.awoken)) Call(mb, "OnDestroy", null);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Calls the named method, private too, if the behaviour's class has it.</summary>
        internal static void Call(MonoBehaviour mb, string name, object arg)
        {
            Type type = mb.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != null; t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null) return;
            try
            {
                m.Invoke(mb, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                if (tearingDown)
                {
                    Console.Error.WriteLine(e.InnerException.Message);
                    return;
                }
                // Outside teardown a script's exception stops the frame here, where Unity logs it
                // and goes on.
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        /// <summary>Runs a coroutine to its next yield and schedules the step after it.</summary>
        internal static void Step(MonoBehaviour owner, Coroutine co)
        {
            if (!co.routine.MoveNext()) return;
            co.frame = frame;
            timers.Add(new Timer { owner = owner, coroutine = co, due = time + (co.routine.Current is WaitForSeconds w ? w.seconds : 0) });
        }
    }

    public class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
