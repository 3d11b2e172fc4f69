// Stand-in for the Unity engine's player loop: the life cycle (Awake, OnEnable, Start, Update,
// LateUpdate, FixedUpdate, OnDisable, OnDestroy), frames and time, coroutines, Invoke, SendMessage,
// Destroy at the end of the frame, DontDestroyOnLoad and scene loads. A host or a test drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static partial class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        private static readonly List<Behaviour> behaviours = new List<Behaviour>();
        private static readonly List<Component> physicsParts = new List<Component>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<(MonoBehaviour owner, string method, float at)> invokes = new List<(MonoBehaviour, string, float)>();
        private static readonly List<(Object obj, float at)> destroyQueue = new List<(Object, float)>();
        private static readonly HashSet<GameObject> persistent = new HashSet<GameObject>();
        private static string pendingScene;
        private static float fixedClock;

        /// <summary>The folder holding Scenes/ and Resources/ (the output folder by default).</summary>
        public static string ContentRoot = AppContext.BaseDirectory;

        public static string SceneName { get; private set; } = "";

        /// <summary>Exceptions thrown by script callbacks and logged, as Unity does, since Boot.</summary>
        public static int ExceptionCount { get; internal set; }

        /// <summary>Set when the game asks the platform to exit; the host then ends.</summary>
        public static bool ExitRequested { get; internal set; }

        public static int FrameCount { get; private set; }

        public static IEnumerable<GameObject> Roots => roots.Where(r => !r.destroyed).ToList();

        /// <summary>Starts a fresh run, as a new process would: no objects, statics as at start-up,
        /// PlayerPrefs read from dataPath, time at zero, Random seeded.</summary>
        public static void Boot(string dataPath, int seed = 0)
        {
            foreach (var r in roots.ToList()) DestroyNow(r);
            roots.Clear(); behaviours.Clear(); physicsParts.Clear(); coroutines.Clear(); invokes.Clear();
            destroyQueue.Clear(); persistent.Clear(); pendingScene = null; SceneName = "";
            ResetStatics();
            Time.Reset();
            fixedClock = 0f;
            Physics.Reset();
            FrameCount = 0;
            ExceptionCount = 0;
            ExitRequested = false;
            Random.generator = new System.Random(seed);
            Input.Reset();
            Application.persistentDataPath = dataPath;
            Directory.CreateDirectory(dataPath);
            PlayerPrefs.Load();
            RemoteSettings.Reset();
            ResetContent();
        }

        // ---------------------------------------------------------------- static state of scripts

        private static List<(FieldInfo field, object value)> staticSnapshot;

        /// <summary>Puts every static field of the scripts and of the SDK stand-ins back to its start-up value.</summary>
        private static void ResetStatics()
        {
            if (staticSnapshot == null)
            {
                staticSnapshot = new List<(FieldInfo, object)>();
                var stubTypes = typeof(Engine).Assembly.GetTypes().Where(t => t.Namespace == null || !t.Namespace.StartsWith("UnityEngine"));
                foreach (var t in ScriptTypes().Concat(stubTypes))
                {
                    if (t.ContainsGenericParameters) continue;
                    try { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); } catch (Exception) { continue; }
                    foreach (var f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) staticSnapshot.Add((f, Copy(f.GetValue(null))));
                }
            }
            foreach (var (f, v) in staticSnapshot) f.SetValue(null, Copy(v));
        }

        /// <summary>A collection or a [Serializable] object is copied deeply, so that what a run
        /// changes in it is gone at the next Boot.</summary>
        private static object Copy(object v)
            => v is Object || v == null || v is string || v.GetType().IsValueType ? v : CloneValue(v, new Dictionary<object, object>(ReferenceEqualityComparer.Instance), 0);

        /// <summary>The types of the assemblies that build on this one (the game, a test's own scripts
        /// when withTests).</summary>
        internal static IEnumerable<Type> ScriptTypes(bool withTests = false)
        {
            var stubs = typeof(Engine).Assembly;
            foreach (var dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll"))
            {
                var n = Path.GetFileNameWithoutExtension(dll);
                if (n.StartsWith("System") || n.StartsWith("Microsoft") || n.StartsWith("xunit") || n.StartsWith("testhost")) continue;
                try { Assembly.Load(AssemblyName.GetAssemblyName(dll)); } catch (Exception) { }
            }
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a == stubs || a.IsDynamic) continue;
                if (!a.GetReferencedAssemblies().Any(n => n.Name == stubs.GetName().Name)) continue;
                if (!withTests && a.GetName().Name.EndsWith("Tests")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var t in types) yield return t;
            }
        }

        // ---------------------------------------------------------------- frames

        public static void Frames(int count)
        {
            for (int i = 0; i < count && !ExitRequested; i++) Frame();
        }

        /// <summary>Runs frames for that many seconds of unscaled time.</summary>
        public static void Wait(float seconds) => Frames((int)Math.Ceiling(seconds / FrameTime - 1e-4));

        public static void Frame()
        {
            FrameCount++;
            Time.Advance(FrameTime);
            RunStarts();
            fixedClock += Time.deltaTime;
            // The fixed step equals the frame time of 1/60 s, so a frame normally runs one
            // FixedUpdate and one physics step, while Unity's default fixed timestep is 0.02 s and
            // its count per frame varies.
            while (fixedClock >= FrameTime - 1e-6f)
            {
                fixedClock -= FrameTime;
                Time.inFixed = true;
                Broadcast("FixedUpdate");
                Physics.Step(FrameTime);
                Time.inFixed = false;
            }
            RunStarts();
            if (FrameCount == 1) RemoteSettings.Fetch();
            Broadcast("Update");
            RunCoroutines();
            RunInvokes();
            RunAnimators();
            Broadcast("LateUpdate");
            Input.EndFrame();
            RunDestroys();
            if (pendingScene != null)
            {
                var name = pendingScene;
                pendingScene = null;
                BuildScene(name);
            }
            PlayerPrefs.FlushIfDirty();
        }

        private static void RunStarts()
        {
            for (int guard = 0; guard < 10; guard++)
            {
                var todo = behaviours.Where(b => b.live && !b.started).ToList();
                if (todo.Count == 0) return;
                foreach (var b in todo)
                {
                    if (!b.live || b.started) continue;
                    b.started = true;
                    if (b is MonoBehaviour) Call(b, "Start");
                }
            }
        }

        private static void Broadcast(string message)
        {
            foreach (var b in behaviours.ToList())
                if (b.live && b.started && b is MonoBehaviour) Call(b, message);
        }

        // ---------------------------------------------------------------- messages

        private static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (methodCache.TryGetValue((type, name), out var m)) return m;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .Where(x => x.Name == name && !x.IsAbstract && x.GetParameters().Length <= 1)
                     .OrderBy(x => x.GetParameters().Length).FirstOrDefault();
                if (m != null) break;
            }
            methodCache[(type, name)] = m;
            return m;
        }

        /// <summary>Calls a script message; an exception is logged and counted and the frame goes on.</summary>
        internal static bool Call(Component target, string name, object arg = null, bool hasArg = false)
        {
            var m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            var ps = m.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { hasArg || arg != null ? ConvertArg(arg, ps[0].ParameterType) : (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
            Invoke(target, m, args);
            return true;
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        internal static object ConvertArg(object arg, Type type)
        {
            if (arg == null) return type.IsValueType ? Activator.CreateInstance(type) : null;
            if (type.IsInstanceOfType(arg)) return arg;
            // A string argument is parsed into the parameter's type (enum names, "1" or a bool
            // word, numbers in the invariant culture), while Unity's SendMessage hands the value
            // over as given.
            if (arg is string s)
            {
                if (type == typeof(string)) return s;
                if (type.IsEnum) return Enum.Parse(type, s);
                if (type == typeof(bool)) return s == "1" || bool.Parse(s);
                return Convert.ChangeType(s, type, System.Globalization.CultureInfo.InvariantCulture);
            }
            return Convert.ChangeType(arg, type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static void SendMessage(GameObject go, string methodName, object value)
        {
            bool found = false;
            foreach (var c in go.components.ToList())
                if (c is MonoBehaviour mb && !c.destroyed && Call(mb, methodName, value, value != null)) found = true;
            if (!found) Debug.LogError("SendMessage " + methodName + " has no receiver on " + go.name);
        }

        // ---------------------------------------------------------------- objects and activity

        internal static void AddRoot(GameObject go) => roots.Add(go);

        internal static Component CreateComponent(Type type, GameObject go)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            c.owner = go;
            go.components.Add(c);
            if (c is Behaviour b) behaviours.Add(b);
            if (c is Collider || c is Rigidbody) physicsParts.Add(c);
            return c;
        }

        internal static IEnumerable<T> Live<T>() where T : Component
        {
            foreach (var c in physicsParts.ToList())
                if (c is T t && !c.destroyed && c.gameObject.activeInHierarchy) yield return t;
        }

        internal static IEnumerable<T> LiveBehaviours<T>() where T : Behaviour
        {
            foreach (var b in behaviours.ToList())
                if (b is T t && b.live) yield return t;
        }

        /// <summary>Brings each behaviour under go in line with its object's activity: Awake and
        /// OnEnable on becoming active (Awake once), OnDisable on becoming inactive.</summary>
        internal static void RefreshActive(GameObject go)
        {
            foreach (var c in Subtree(go).SelectMany(g => g.components.ToList()).ToList())
            {
                if (c is not Behaviour b || b.destroyed) continue;
                bool active = b.gameObject.activeInHierarchy;
                bool should = active && b.enabledFlag;
                if (active && !b.awoken)
                {
                    b.awoken = true;
                    if (b is MonoBehaviour) Call(b, "Awake");
                    if (b.destroyed) continue;
                    should = b.gameObject.activeInHierarchy && b.enabledFlag;
                }
                if (should && !b.live)
                {
                    b.live = true;
                    if (b is MonoBehaviour) Call(b, "OnEnable"); else b.EngineEnable();
                }
                else if (!should && b.live)
                {
                    b.live = false;
                    if (b is MonoBehaviour) Call(b, "OnDisable"); else b.EngineDisable();
                    if (!b.gameObject.activeInHierarchy && b is MonoBehaviour mb) StopCoroutines(mb, null);
                }
            }
        }

        internal static List<GameObject> Subtree(GameObject go)
        {
            var list = new List<GameObject>();
            void Walk(GameObject g)
            {
                list.Add(g);
                foreach (var t in g.transform.children.ToList()) Walk(t.gameObject);
            }
            Walk(go);
            return list;
        }

        internal static void SetParent(Transform t, Transform parent, bool worldPositionStays)
        {
            var pos = t.position;
            var euler = t.eulerAngles;
            if (t.parentTransform != null) t.parentTransform.children.Remove(t);
            else roots.Remove(t.gameObject);
            t.parentTransform = parent;
            if (parent != null)
            {
                parent.children.Add(t);
                if (parent.gameObject.asset) t.gameObject.asset = true;
            }
            else if (!t.gameObject.asset) roots.Add(t.gameObject);
            if (worldPositionStays)
            {
                t.position = pos;
                t.eulerAngles = euler;
            }
            RefreshActive(t.gameObject);
        }

        internal static void KeepOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Debug.LogWarning("DontDestroyOnLoad only works for root GameObjects: " + go.name);
                return;
            }
            persistent.Add(go);
        }

        internal static IEnumerable<GameObject> AllObjects()
        {
            foreach (var r in roots.ToList())
                if (!r.destroyed)
                    foreach (var g in Subtree(r)) yield return g;
        }

        internal static Object FindObjectOfType(Type type)
        {
            foreach (var g in AllObjects())
            {
                if (!g.activeInHierarchy) continue;
                if (type == typeof(GameObject)) return g;
                var c = g.GetComponent(type);
                if (c != null) return c;
            }
            return null;
        }

        internal static GameObject FindActive(string name)
        {
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split('/', 2);
                foreach (var g in AllObjects())
                    if (g.activeInHierarchy && g.name == parts[0])
                    {
                        var t = g.transform.Find(parts[1]);
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            return AllObjects().FirstOrDefault(g => g.activeInHierarchy && g.name == name);
        }

        // ---------------------------------------------------------------- destroy

        internal static void Destroy(Object obj, float t)
        {
            if (obj == null) return;
            destroyQueue.Add((obj, Time.time + t));
        }

        private static void RunDestroys()
        {
            var due = destroyQueue.Where(d => d.at <= Time.time + 1e-6f).ToList();
            foreach (var d in due) destroyQueue.Remove(d);
            foreach (var d in due) DestroyNow(d.obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            if (obj is GameObject go)
            {
                var all = Subtree(go);
                foreach (var g in all)
                    foreach (var c in g.components.ToList()) DisableForDestroy(c);
                foreach (var g in all)
                {
                    foreach (var c in g.components.ToList()) ForgetComponent(c);
                    g.destroyed = true;
                }
                if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
                roots.Remove(go);
                persistent.Remove(go);
            }
            else if (obj is Component c)
            {
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                DisableForDestroy(c);
                ForgetComponent(c);
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }

        private static void DisableForDestroy(Component c)
        {
            if (c is not Behaviour b || b.destroyed) return;
            if (b.live)
            {
                b.live = false;
                if (b is MonoBehaviour) Call(b, "OnDisable"); else b.EngineDisable();
            }
            if (b.awoken && b is MonoBehaviour) Call(b, "OnDestroy");
        }

        private static void ForgetComponent(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) behaviours.Remove(b);
            physicsParts.Remove(c);
            coroutines.RemoveAll(co => co.owner == c);
            invokes.RemoveAll(i => i.owner == c);
        }

        // ---------------------------------------------------------------- scenes

        internal static void RequestScene(string name)
        {
            if (!File.Exists(ScenePath(name)))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings");
                return;
            }
            pendingScene = name;
        }

        private static string ScenePath(string name) => Path.Combine(ContentRoot, "Scenes", name + ".json");

        /// <summary>Loads a scene now (the host's first scene, a test's start).</summary>
        public static void LoadScene(string name)
        {
            if (!File.Exists(ScenePath(name))) throw new FileNotFoundException("No scene " + name, ScenePath(name));
            BuildScene(name);
        }

        private static void BuildScene(string name)
        {
            foreach (var r in roots.ToList())
                if (!persistent.Contains(r)) DestroyNow(r);
            destroyQueue.RemoveAll(d => d.obj == null);
            SceneName = name;
            var built = BuildFile(ScenePath(name), false);
            foreach (var go in built) RefreshActive(go);
        }

        // ---------------------------------------------------------------- coroutines and invokes

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            if (routine == null)
            {
                var m = FindMethod(owner.GetType(), methodName);
                if (m == null) { Debug.LogError("Coroutine '" + methodName + "' couldn't be started!"); return null; }
                routine = Invoke(owner, m, m.GetParameters().Length == 0 ? null : new object[] { null }) as IEnumerator;
                if (routine == null) return null;
            }
            var co = new Coroutine { owner = owner, methodName = methodName };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, string methodName)
        {
            foreach (var co in coroutines)
                if (co.owner == owner && (methodName == null || co.methodName == methodName)) co.done = true;
        }

        private static bool Ready(Coroutine co)
        {
            switch (co.waiting)
            {
                case null: return true;
                case WaitForSeconds _: return Time.time >= co.resumeAt - 1e-5f;
                case Coroutine inner: return inner.done;
                // Any yielded value other than WaitForSeconds or a Coroutine, null included,
                // resumes at the next frame's coroutine pass after Update, while Unity resumes its
                // other yield instructions at their own points in the frame, such as after
                // FixedUpdate or at the end of the frame.
                default: return true;
            }
        }

        private static void RunCoroutines()
        {
            foreach (var co in coroutines.ToList())
            {
                if (co.done || co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) continue;
                if (Ready(co)) Step(co);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void Step(Coroutine co)
        {
            while (!co.done && co.stack.Count > 0)
            {
                var top = co.stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (!more) { co.stack.Pop(); continue; }
                var y = top.Current;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                co.waiting = y;
                if (y is WaitForSeconds w) co.resumeAt = Time.time + w.seconds;
                return;
            }
            co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time) => invokes.Add((owner, method, Time.time + time));

        internal static void CancelInvoke(MonoBehaviour owner, string method)
            => invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));

        private static void RunInvokes()
        {
            var due = invokes.Where(i => i.at <= Time.time + 1e-6f).ToList();
            foreach (var i in due)
            {
                invokes.Remove(i);
                if (!i.owner.destroyed && i.owner.gameObject.activeInHierarchy)
                    if (!Call(i.owner, i.method)) Debug.LogError("Trying to Invoke method: " + i.owner.GetType().Name + "." + i.method + " couldn't be called.");
            }
        }

        private static void RunAnimators()
        {
            foreach (var a in LiveBehaviours<Animator>()) a.Tick();
        }
    }
}
