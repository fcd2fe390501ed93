// Stand-in for the Unity player loop (frames, lifecycle messages, Invoke, coroutines, scene loads,
// destroys): a plain replacement, not the Unity engine. Engine holds the few hooks the host uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.AI;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The build list: a scene's index is its place here.</summary>
        public static string[] Scenes = new string[0];
        /// <summary>Set by the host: builds the named scene's objects.</summary>
        public static Action<string> Build;
        /// <summary>Lines printed by the stand-ins since the host last took them.</summary>
        public static readonly List<string> Printed = new List<string>();
        public static bool quit;
        public static string activeScene = "";

        internal static bool loading;
        static int frame;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<(MonoBehaviour mb, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<(Object obj, float at)> destroys = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static string pendingScene;
        internal static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>(), keysNow = new HashSet<KeyCode>();

        public static void Print(string line) => Printed.Add(line);

        /// <summary>Every live object of the scene, those kept across loads included.</summary>
        public static IEnumerable<GameObject> Live() => objects.Where(g => !g.destroyed).ToList();

        /// <summary>An object outside the scene, such as a prefab: nothing reaches it until instantiated.</summary>
        public static GameObject Prefab(string name) => new GameObject(name, false) { prefab = true };

        public static void Press(KeyCode key) => keysNext.Add(key);

        internal static void Join(GameObject g)
        {
            objects.Add(g);
            if (!loading && g.active) Activate(g);
        }

        internal static void Activate(GameObject g)
        {
            g.initialised = true;
            foreach (Component c in g.components.ToList()) Wake(c);
        }

        internal static void Wake(Component c)
        {
            if (!(c is MonoBehaviour mb) || !c.go.active || c.destroyed) return;
            if (!mb.awoken)
            {
                mb.awoken = true;
                Call(mb, "Awake");
            }
            if (mb.enabled && c.go.active) Call(mb, "OnEnable");
        }

        /// <summary>Loads a scene now: the current one's objects go, the host builds the new one, then Awake and OnEnable run.</summary>
        public static void LoadNow(string scene)
        {
            Print("scene: " + scene);
            foreach (GameObject g in objects.Where(g => !g.keep).ToList()) Remove(g);
            loads.Clear();
            activeScene = scene;
            loading = true;
            int first = objects.Count;
            try { Build(scene); }
            finally { loading = false; }
            foreach (GameObject g in objects.Skip(first).ToList())
                if (g.active && !g.initialised && !g.destroyed) Activate(g);
        }

        /// <summary>Runs one frame of dt seconds of real time.</summary>
        public static void Frame(float dt = 1f / 30f)
        {
            Time.unscaledDeltaTime = dt;
            Time.deltaTime = dt * Time.timeScale;
            Time.time += Time.deltaTime;
            frame++;
            keysNow.Clear();
            keysNow.UnionWith(keysNext);
            keysNext.Clear();
            GUI.labels.Clear();
            foreach (MonoBehaviour mb in Scripts())
                if (!mb.started && Runs(mb))
                {
                    mb.started = true;
                    Call(mb, "Start");
                }
            foreach (string step in new[] { "Update", "LateUpdate", "OnGUI" })
            {
                foreach (MonoBehaviour mb in Scripts())
                    if (mb.started && Runs(mb)) Call(mb, step);
                if (step == "Update")
                    foreach (NavMeshAgent agent in Live().Where(g => g.active).SelectMany(g => g.components).OfType<NavMeshAgent>())
                        agent.Move();
            }
            foreach (var inv in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (!invokes.Remove(inv) || inv.mb.destroyed) continue;
                Call(inv.mb, inv.method);
            }
            // Coroutines resume here, after LateUpdate, OnGUI and any due Invokes. Unity instead
            // resumes a yield null or an elapsed WaitForSeconds after Update and before
            // LateUpdate.
            foreach (Coroutine co in coroutines.ToList())
                if (co.resumeAt <= Time.time && co.frame != frame && coroutines.Contains(co)) Step(co);
            foreach (AsyncOperation op in loads.ToList()) op.Advance();
            foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
            {
                destroys.Remove(d);
                if (d.obj is GameObject g) Remove(g);
                else if (d.obj is Component c && !c.destroyed)
                {
                    c.destroyed = true;
                    c.go.components.Remove(c);
                    ForgetScript(c);
                }
            }
            objects.RemoveAll(g => g.destroyed);
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                LoadNow(scene);
            }
        }

        static List<MonoBehaviour> Scripts()
            => Live().Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        static bool Runs(MonoBehaviour mb) => !mb.destroyed && mb.enabled && mb.go.active && mb.awoken;

        internal static void Destroy(Object obj, float t)
        {
            if (obj) destroys.Add((obj, Time.time + t));
        }

        static void Remove(GameObject g)
        {
            g.destroyed = true;
            foreach (Component c in g.components)
            {
                c.destroyed = true;
                ForgetScript(c);
            }
        }

        static void ForgetScript(Component c)
        {
            invokes.RemoveAll(i => i.mb == (object)c);
            coroutines.RemoveAll(co => co.owner == (object)c);
        }

        internal static void AddInvoke(MonoBehaviour mb, string method, float time) => invokes.Add((mb, method, Time.time + time));

        internal static void CancelInvokes(MonoBehaviour mb) => invokes.RemoveAll(i => i.mb == (object)mb);

        internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
        {
            var co = new Coroutine { owner = mb, routine = routine };
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour mb) => coroutines.RemoveAll(co => co.owner == (object)mb);

        internal static void StopCoroutines(GameObject g) => coroutines.RemoveAll(co => ReferenceEquals(co.owner.go, g));

        static void Step(Coroutine co)
        {
            bool more;
            co.frame = frame;
            try { more = co.routine.MoveNext(); }
            catch (Exception e)
            {
                Report(e);
                more = false;
            }
            // Only WaitForSeconds delays a resume here; any other yielded value, including an
            // AsyncOperation or a nested IEnumerator, resumes next frame. Unity instead waits for
            // the operation to finish or runs the nested routine to its end.
            if (!more) coroutines.Remove(co);
            else co.resumeAt = co.routine.Current is WaitForSeconds w ? Time.time + w.seconds : 0;
        }

        /// <summary>Calls a script's method by name, private ones too; an exception is printed, as the editor's console would.</summary>
        public static void Call(MonoBehaviour mb, string method, params object[] args)
        {
            for (Type t = mb.GetType(); t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(x => x.Name == method && x.GetParameters().Length == args.Length);
                if (m == null) continue;
                try { m.Invoke(mb, args); }
                catch (TargetInvocationException e) { Report(e.InnerException); }
                return;
            }
        }

        static void Report(Exception e) => Print("exception: " + e.GetType().Name + ": " + e.Message);

        /// <summary>Every instance field of a type and its bases.</summary>
        public static IEnumerable<FieldInfo> Fields(Type t)
        {
            for (; t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    yield return f;
        }

        /// <summary>Clears everything: objects, time, prefs, input, ads; for a fresh run.</summary>
        public static void Reset()
        {
            foreach (GameObject g in objects) Remove(g);
            objects.Clear();
            destroys.Clear();
            loads.Clear();
            pendingScene = null;
            keysNext.Clear();
            keysNow.Clear();
            Printed.Clear();
            quit = false;
            Time.time = 0;
            Time.timeScale = 1;
            PlayerPrefs.DeleteAll();
            QualitySettings.level = 2;
            Screen.width = 1280;
            Screen.height = 720;
            Advertisements.Advertisement.ready.Clear();
            ChartboostSDK.Chartboost.cached.Clear();
            GoogleMobileAds.Api.RewardBasedVideoAd.Instance.loaded = false;
        }
    }

    public static class Time
    {
        /// <summary>
        /// These are plain writable fields here; in Unity, deltaTime and time are read-only
        /// properties that only the engine advances.
        /// </summary>
        public static float deltaTime, unscaledDeltaTime, time;
        public static float timeScale = 1;
    }

    public sealed class WaitForSeconds
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
}
