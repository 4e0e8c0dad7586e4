// Stand-in for Unity's engine: GameObject (components, activation, messages, Find, scene vs asset).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        /// <summary>Scene objects in creation order; assets (prefabs) are not listed.</summary>
        internal static readonly List<GameObject> scene = new List<GameObject>();

        internal readonly List<Component> components = new List<Component>();
        internal bool inScene, selfActive = true;
        readonly Transform tr;
        string tagName = "Untagged";

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, true) { }

        GameObject(string name, bool inScene)
        {
            this.name = name;
            tr = new Transform();
            Attach(tr);
            if (inScene) SetScene(this, true);
        }

        /// <summary>Host/loader use: a prefab root outside the scene (no Awake, not found by Find);
        /// objects parented under it are assets too.</summary>
        public static GameObject CreateAsset(string name) { return new GameObject(name, false); }

        public Transform transform { get { return tr; } }
        public GameObject gameObject { get { return this; } }
        /// <summary>
        /// Any string is stored and compared here. Unity throws on setting a tag that is not
        /// defined, and CompareTag logs an error for one.
        /// </summary>
        public string tag { get { return tagName; } set { tagName = value; } }
        public bool activeSelf { get { return selfActive; } }
        public bool activeInHierarchy
        {
            get { return selfActive && (tr.parentTr == null || tr.parentTr.gameObject.activeInHierarchy); }
        }
        public bool CompareTag(string tag) { return tagName == tag; }

        public void SetActive(bool value)
        {
            if (selfActive == value) return;
            selfActive = value;
            PlayerLoop.RefreshTree(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            if (inScene) PlayerLoop.Register(c);
        }

        internal static void SetScene(GameObject go, bool value)
        {
            if (go.inScene != value)
            {
                go.inScene = value;
                if (value) scene.Add(go); else scene.Remove(go);
                if (value) foreach (Component c in go.components) PlayerLoop.Register(c);
            }
            foreach (Transform child in go.tr.children) SetScene(child.gameObject, value);
        }

        /// <summary>After a parent change: joins the parent's side (scene or asset) and updates activation.</summary>
        internal static void Reparented(GameObject go)
        {
            Transform p = go.tr.parentTr;
            if (p != null && p.gameObject.inScene != go.inScene) SetScene(go, p.gameObject.inScene);
            PlayerLoop.RefreshTree(go);
        }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            var tree = new List<GameObject>();
            Collect(tree, true);
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.lcLive) { c.lcLive = false; PlayerLoop.Call(c, "OnDisable"); }
            foreach (GameObject g in tree)
                foreach (Component c in g.components.ToArray())
                    if (c.lcAwake && !c.destroyed) PlayerLoop.Call(c, "OnDestroy");
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour mb) Coroutines.StopAll(mb);   // `is`: == says null once destroyed
                }
                g.destroyed = true;
                scene.Remove(g);
            }
            if (tr.parentTr != null) tr.parentTr.children.Remove(tr);
        }

        /// <summary>This object and its descendants, parents first.</summary>
        internal void Collect(List<GameObject> into, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return;
            into.Add(this);
            foreach (Transform child in tr.children) child.gameObject.Collect(into, includeInactive);
        }

        public Component AddComponent(Type componentType)
        {
            foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (Type need in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (need != null && GetComponent(need) == null) AddComponent(need);
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            PlayerLoop.Refresh(c);
            return c;
        }
        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        // GetComponent* match by class, base class or interface.
        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component[] GetComponents(Type type) { return Typed<Component>(Search(type, false, false, true), type); }
        public T[] GetComponents<T>() { return Typed<T>(Search(typeof(T), false, false, true), null); }

        public Component GetComponentInChildren(Type type)
        {
            List<Component> l = Search(type, true, false, false);
            return l.Count > 0 ? l[0] : null;
        }
        public T GetComponentInChildren<T>() { return (T)(object)GetComponentInChildren(typeof(T)); }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            return Typed<Component>(Search(type, true, includeInactive, true), type);
        }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return Typed<T>(Search(typeof(T), true, includeInactive, true), null); }

        List<Component> Search(Type type, bool children, bool includeInactive, bool all)
        {
            var objects = new List<GameObject>();
            if (children) Collect(objects, includeInactive); else objects.Add(this);
            var found = new List<Component>();
            foreach (GameObject g in objects)
                foreach (Component c in g.components)
                    if (type.IsInstanceOfType(c)) { found.Add(c); if (!all) return found; }
            return found;
        }

        static T[] Typed<T>(List<Component> list, Type type)
        {
            T[] result = type != null && typeof(Component).IsAssignableFrom(type) ? (T[])(object)Array.CreateInstance(type, list.Count) : new T[list.Count];
            for (int i = 0; i < list.Count; i++) result[i] = (T)(object)list[i];
            return result;
        }

        // Unity 4 shortcuts.
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
        public Light light { get { return GetComponent<Light>(); } }
        public Camera camera { get { return GetComponent<Camera>(); } }

        /// <summary>Active objects only; "a/b" matches an object b whose parent is named a, "/a/b" also needs a to be a root.</summary>
        public static GameObject Find(string name)
        {
            bool rooted = name.StartsWith("/");
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                Transform t = go.tr;
                int i = parts.Length - 1;
                for (; i >= 0 && t != null && t.name == parts[i]; i--) t = t.parentTr;
                if (i < 0 && (!rooted || t == null)) return go;
            }
            return null;
        }

        // SendMessage family: MonoBehaviours of active objects, any visibility, 0 or 1 parameter.
        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Deliver(new List<GameObject> { this }, methodName, value, options);
        }

        public void SendMessageUpwards(string methodName) { SendMessageUpwards(methodName, null, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, object value) { SendMessageUpwards(methodName, value, SendMessageOptions.RequireReceiver); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { SendMessageUpwards(methodName, null, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            var chain = new List<GameObject>();
            for (Transform t = tr; t != null; t = t.parentTr) chain.Add(t.gameObject);
            Deliver(chain, methodName, value, options);
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            var tree = new List<GameObject>();
            Collect(tree, false);
            Deliver(tree, methodName, value, options);
        }

        static void Deliver(List<GameObject> targets, string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (GameObject go in targets)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null && !mb.destroyed && PlayerLoop.Message(mb, methodName, value)) received = true;
                }
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
    }
}
