// Stand-in for Unity's engine: the player loop on simulated time, script lifecycle and messages by reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerLoop
    {
        /// <summary>Seconds of simulated time per frame.</summary>
        public static float frameTime = 1f / 30f;
        public static int frameCount { get; private set; }

        internal static readonly Dictionary<string, Action> levels = new Dictionary<string, Action>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        internal static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        internal static readonly List<Component> components = new List<Component>();   // of scene objects
        internal static bool inFrame, inEndOfFrame;
        internal static int fixedSteps;

        /// <summary>Application.LoadLevelAsync(name) will call build() to create the level's objects.</summary>
        public static void RegisterLevel(string name, Action build) { levels[name] = build; }

        /// <summary>Runs frames until `seconds` of simulated time have passed.</summary>
        public static void Run(float seconds)
        {
            double end = Time.now + seconds;
            while (Time.now < end - 1e-6) Frame();
        }

        /// <summary>One frame, in Unity's order; the host's mouse events (OnMouseDown...) run
        /// after Start and physics, before Update.</summary>
        public static void Frame(System.Action mouseEvents = null)
        {
            inFrame = true;
            try
            {
                frameCount++;
                // Simulated time always moves by the fixed frameTime each frame, whatever the
                // wall-clock time, unlike Unity, where Time.deltaTime follows the real time a
                // frame took.
                Time.now += frameTime;
                LoadLevels();
                RunStarts();
                // The fixed steps catch up with the frame's time with no limit on how many run in
                // one frame, unlike Unity, which caps that catch-up through Time.maximumDeltaTime.
                while (Time.fixedNow + Time.fixedDeltaTime <= Time.now + 1e-6)
                {
                    Time.fixedNow += Time.fixedDeltaTime;
                    fixedSteps++;
                    Time.inFixedStep = true;
                    try
                    {
                        Each("FixedUpdate");
                        Physics.Simulate();
                        Coroutines.Resume(Coroutines.Fixed);
                    }
                    finally { Time.inFixedStep = false; }
                }
                RunStarts();
                if (mouseEvents != null) mouseEvents();
                Each("Update");
                Coroutines.Resume(Coroutines.Update);
                Animator.EvaluateAll();
                Each("LateUpdate");
                Each("OnGUI");          // once a frame (one repaint event)
                inEndOfFrame = true;
                Coroutines.Resume(Coroutines.EndOfFrame);
                inEndOfFrame = false;
                DestroyPending();
                Input.EndFrame();
                components.RemoveAll(Unlisted);
            }
            finally { inFrame = inEndOfFrame = false; }
        }

        /// <summary>Destroys every scene object at once; time back to 0; coroutines, pending
        /// destroys and level loads dropped.</summary>
        public static void Reset()
        {
            for (int pass = 0; pass < 10 && GameObject.scene.Count > 0; pass++) DestroyRoots();
            GameObject.scene.Clear();
            components.ForEach(c => c.lcListed = false);
            components.Clear();
            Coroutines.Clear();
            loads.Clear();
            destroys.Clear();
            Time.now = Time.fixedNow = Time.levelStart = 0;
            Time.inFixedStep = false;
            frameCount = fixedSteps = 0;
        }

        static bool Unlisted(Component c)
        {
            bool gone = c.destroyed || !c.go.inScene;
            if (gone) c.lcListed = false;
            return gone;
        }

        static void LoadLevels()
        {
            foreach (AsyncOperation op in loads.ToArray())
            {
                if (op.progress < 0.9f) { op.progress = 0.9f; continue; }
                if (!op.allowSceneActivation) continue;
                loads.Remove(op);
                DestroyRoots();
                Time.levelStart = Time.now;
                levels[op.level]();
                op.progress = 1f;
                op.isDone = true;
            }
        }

        static void DestroyRoots()
        {
            foreach (GameObject go in GameObject.scene.ToArray())
                if (!go.destroyed && go.transform.parentTr == null) go.DestroyNow();
        }

        static void RunStarts()
        {
            for (bool any = true; any; )
            {
                any = false;
                foreach (Component c in components.ToArray())
                    if (c.lcLive && !c.lcStarted && !c.destroyed) { c.lcStarted = true; any = true; Call(c, "Start"); }
            }
        }

        static void Each(string method)
        {
            foreach (Component c in components.ToArray())
                if (c.lcLive && c.lcStarted && !c.destroyed && Lifecycle(c.GetType(), method) != null) Call(c, method);
        }

        static void DestroyPending()
        {
            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroys.FindAll(d => d.Value <= Time.now + 1e-6);
                if (due.Count == 0) return;
                destroys.RemoveAll(d => d.Value <= Time.now + 1e-6);
                foreach (var d in due) if (!d.Key.destroyed) d.Key.DestroyNow();
            }
        }

        // ---- lifecycle ----

        internal static void Register(Component c)
        {
            if (c.lcListed) return;
            c.lcListed = true;
            components.Add(c);
        }

        /// <summary>Brings a component's lifecycle in line with its object: Awake the first time the
        /// object is active in the scene, OnEnable/OnDisable as it goes live or not; coroutines stop
        /// when the object is no longer active.</summary>
        internal static void Refresh(Component c)
        {
            GameObject go = c.go;
            if (c.destroyed || go == null) return;
            bool active = go.inScene && go.activeInHierarchy;
            if (active && !c.lcAwake)
            {
                c.lcAwake = true;
                Call(c, "Awake");
                if (c.destroyed) return;
                active = go.inScene && go.activeInHierarchy;
            }
            bool should = active && c.IsEnabled;
            if (should && !c.lcLive) { c.lcLive = true; Call(c, "OnEnable"); }
            else if (!should && c.lcLive) { c.lcLive = false; Call(c, "OnDisable"); }
            MonoBehaviour mb = c as MonoBehaviour;
            if (!active && mb != null && mb.routines.Count > 0) Coroutines.StopAll(mb);
        }

        internal static void RefreshTree(GameObject go)
        {
            foreach (Component c in go.components.ToArray()) Refresh(c);
            foreach (Transform child in go.transform.children.ToArray()) RefreshTree(child.gameObject);
        }

        static readonly Dictionary<(Type, string), MethodInfo> lifecycle = new Dictionary<(Type, string), MethodInfo>();
        static readonly Dictionary<(Type, string), List<MethodInfo>> messages = new Dictionary<(Type, string), List<MethodInfo>>();

        internal static bool IsEngineBase(Type t)
        {
            return t == null || t == typeof(object) || t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour);
        }

        /// <summary>Methods of that name with 0 or 1 parameters, any visibility, most derived first.</summary>
        static List<MethodInfo> Methods(Type type, string name)
        {
            var key = (type, name);
            List<MethodInfo> list;
            if (messages.TryGetValue(key, out list)) return list;
            list = new List<MethodInfo>();
            for (Type t = type; !IsEngineBase(t); t = t.BaseType)
                foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1) list.Add(m);
            return messages[key] = list;
        }

        static MethodInfo Lifecycle(Type type, string name)
        {
            var key = (type, name);
            MethodInfo found;
            if (lifecycle.TryGetValue(key, out found)) return found;
            found = Methods(type, name).Find(m => m.GetParameters().Length == 0);
            return lifecycle[key] = found;
        }

        /// <summary>Calls a lifecycle method if the component declares it; an IEnumerator result runs
        /// as a coroutine; exceptions are logged, as Unity does.</summary>
        internal static void Call(Component c, string name)
        {
            MethodInfo m = Lifecycle(c.GetType(), name);
            if (m != null) Invoke(c, m, null);
        }

        static void Invoke(Component c, MethodInfo m, object[] args)
        {
            try
            {
                IEnumerator routine = m.Invoke(c, args) as IEnumerator;
                MonoBehaviour mb = c as MonoBehaviour;
                if (routine != null && mb != null) mb.StartCoroutine(routine);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
        }

        /// <summary>The method a message goes to: one taking the value, else one without parameters
        /// (the value is dropped); with no value, one without parameters, else one taking null.</summary>
        internal static MethodInfo FindMessage(Type type, string name, object value, out object[] args)
        {
            args = null;
            List<MethodInfo> list = Methods(type, name);
            MethodInfo none = list.Find(m => m.GetParameters().Length == 0);
            MethodInfo one = list.Find(m => m.GetParameters().Length == 1 && (value == null
                ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)));
            if (one == null && value is IConvertible)
                one = list.Find(m => m.GetParameters().Length == 1 && m.GetParameters()[0].ParameterType.IsPrimitive);
            if (value == null && none != null) return none;
            if (one != null)
            {
                Type p = one.GetParameters()[0].ParameterType;
                args = new[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p) };
                return one;
            }
            return none;
        }

        /// <summary>Delivers a message to one script; false when it has no such method.</summary>
        internal static bool Message(MonoBehaviour mb, string name, object value)
        {
            object[] args;
            MethodInfo m;
            try { m = FindMessage(mb.GetType(), name, value, out args); }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException) { return false; }
            if (m == null) return false;
            Invoke(mb, m, args);
            return true;
        }
    }
}
