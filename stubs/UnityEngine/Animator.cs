// Stand-in for Unity's engine: Animator with parameters and a one-layer state graph built in code or data.
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    public enum AnimatorConditionMode { If, IfNot, Greater, Less, Equals, NotEqual }

    [System.Serializable]
    public class AnimatorCondition
    {
        public string parameter;
        public AnimatorConditionMode mode;
        public float threshold;

        public AnimatorCondition() { }
        public AnimatorCondition(string parameter, AnimatorConditionMode mode, float threshold = 0f)
        {
            this.parameter = parameter; this.mode = mode; this.threshold = threshold;
        }

        internal bool Holds(Animator a)
        {
            float v = a.Get(Animator.StringToHash(parameter));
            switch (mode)
            {
                case AnimatorConditionMode.If: return v != 0f;
                case AnimatorConditionMode.IfNot: return v == 0f;
                case AnimatorConditionMode.Greater: return v > threshold;
                case AnimatorConditionMode.Less: return v < threshold;
                case AnimatorConditionMode.Equals: return v == threshold;
                default: return v != threshold;
            }
        }
    }

    [System.Serializable]
    public class AnimatorTransition
    {
        public string to;                           // destination state name
        public List<AnimatorCondition> conditions = new List<AnimatorCondition>();
        public bool hasExitTime;                    // also wait until normalizedTime >= exitTime
        public float exitTime = 1f;
    }

    [System.Serializable]
    public class AnimatorState
    {
        public string name;
        public float length = 1f;                   // seconds; 0 = no motion, complete at once
        public List<AnimatorTransition> transitions = new List<AnimatorTransition>();
    }

    /// <summary>A one-layer ("Base Layer") state graph; the first state is the default.
    /// Parameters start at 0/false.</summary>
    public class AnimatorController : RuntimeAnimatorController
    {
        public List<AnimatorState> states = new List<AnimatorState>();

        public AnimatorState AddState(string name, float length = 1f)
        {
            var s = new AnimatorState { name = name, length = length };
            states.Add(s);
            return s;
        }

        public AnimatorTransition AddTransition(string from, string to, params AnimatorCondition[] conditions)
        {
            var t = NewTransition(to, conditions);
            FindState(from).transitions.Add(t);
            return t;
        }

        AnimatorTransition NewTransition(string to, AnimatorCondition[] conditions)
        {
            FindState(to);
            return new AnimatorTransition { to = to, conditions = new List<AnimatorCondition>(conditions) };
        }

        internal AnimatorState FindState(string name)
        {
            foreach (var s in states) if (s.name == name) return s;
            throw new System.ArgumentException("AnimatorController '" + this.name + "' has no state '" + name + "'");
        }
    }

    public struct AnimatorStateInfo
    {
        public int nameHash { get; internal set; }  // StringToHash("Base Layer.<State>")

        internal AnimatorStateInfo(AnimatorState s)
        {
            nameHash = Animator.StringToHash("Base Layer." + s.name);
        }
    }

    public class Animator : Behaviour
    {
        [SerializeField] RuntimeAnimatorController m_Controller;

        // Runtime state, rebuilt when the controller changes; a clone starts afresh, as in Unity.
        [System.NonSerialized] bool ready;
        [System.NonSerialized] AnimatorController graph;
        [System.NonSerialized] AnimatorState current;
        [System.NonSerialized] float normalizedTime;
        [System.NonSerialized] Dictionary<int, float> values;

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        /// <summary>32-bit FNV-1a of the string.</summary>
        public static int StringToHash(string name)
        {
            uint h = 2166136261;
            foreach (char c in name) { h ^= c; h *= 16777619; }
            return (int)h;
        }

        public int layerCount { get { return Ready() ? 1 : 0; } }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            return Ready() ? new AnimatorStateInfo(current) : new AnimatorStateInfo();
        }

        public void SetBool(string name, bool value) { Set(StringToHash(name), value ? 1f : 0f); }
        public void SetBool(int id, bool value) { Set(id, value ? 1f : 0f); }
        public bool GetBool(string name) { return Get(StringToHash(name)) != 0f; }
        /// <summary>
        /// Any name is accepted and stored; no parameter list is declared. Unity's Animator logs a
        /// warning when a parameter its controller does not define is set.
        /// </summary>
        public void SetInteger(string name, int value) { Set(StringToHash(name), value); }
        public int GetInteger(string name) { return (int)Get(StringToHash(name)); }
        public void SetFloat(string name, float value) { Set(StringToHash(name), value); }

        void Set(int id, float v) { Ready(); Values()[id] = v; }

        internal float Get(int id)
        {
            Ready();
            float v;
            return Values().TryGetValue(id, out v) ? v : 0f;
        }

        Dictionary<int, float> Values() { return values ?? (values = new Dictionary<int, float>()); }

        bool Ready()
        {
            if (!ready || graph != m_Controller)
            {
                var old = graph == null ? values : null;   // values set before a controller are kept
                ready = true;
                graph = m_Controller as AnimatorController;
                values = new Dictionary<int, float>();
                if (old != null) foreach (var kv in old) values[kv.Key] = kv.Value;
                current = graph != null && graph.states.Count > 0 ? graph.states[0] : null;
                normalizedTime = 0f;
            }
            return current != null;
        }

        /// <summary>Called once a frame by PlayerLoop after coroutines.</summary>
        internal static void EvaluateAll()
        {
            foreach (Animator a in Object.FindObjectsOfType(typeof(Animator)))
                if (a.enabled && a.gameObject.activeInHierarchy) a.Evaluate(Time.deltaTime);
        }

        void Evaluate(float dt)
        {
            if (!Ready()) return;
            normalizedTime = current.length > 0f ? normalizedTime + dt / current.length : Mathf.Max(1f, normalizedTime + dt);
            var t = Pick(current.transitions);
            if (t == null) return;
            // The switch happens at once, with no blend time. In Unity, a transition with a
            // duration keeps reporting the old state as current until the blend ends.
            current = graph.FindState(t.to);
            normalizedTime = 0f;
        }

        AnimatorTransition Pick(List<AnimatorTransition> list)
        {
            foreach (var t in list)
            {
                if (t.hasExitTime && normalizedTime < t.exitTime) continue;
                bool ok = true;
                foreach (var c in t.conditions) if (!c.Holds(this)) { ok = false; break; }
                if (ok) return t;
            }
            return null;
        }
    }
}
