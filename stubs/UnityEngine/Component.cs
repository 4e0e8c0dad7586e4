// Stand-in for Unity's engine: Component, Behaviour and MonoBehaviour (lifecycle state, coroutines, forwarding).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        // Lifecycle state kept by PlayerLoop: Awake done, OnEnable done (and no OnDisable since), Start done.
        internal bool lcAwake, lcLive, lcStarted, lcListed;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        /// <summary>
        /// Any string is accepted here. Unity throws when the tag is not defined in its tag list.
        /// </summary>
        public string tag { get { return go.tag; } set { go.tag = value; } }
        public bool CompareTag(string tag) { return go.CompareTag(tag); }

        internal override string GetName() { return go != null ? go.name : base.GetName(); }
        internal override void SetName(string value) { if (go != null) go.name = value; else base.SetName(value); }
        internal virtual bool IsEnabled { get { return true; } }

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead.");
                return;
            }
            if (lcLive) { lcLive = false; PlayerLoop.Call(this, "OnDisable"); }
            if (lcAwake) PlayerLoop.Call(this, "OnDestroy");
            destroyed = true;
            if (this is MonoBehaviour mb) Coroutines.StopAll(mb);   // `is`: == says null once destroyed
            go.components.Remove(this);
        }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return go.GetComponentInChildren<T>(); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return go.GetComponentsInChildren<T>(includeInactive); }

        public void SendMessage(string methodName) { go.SendMessage(methodName); }
        public void SendMessage(string methodName, object value) { go.SendMessage(methodName, value); }
        public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
        public void SendMessage(string methodName, object value, SendMessageOptions options) { go.SendMessage(methodName, value, options); }
        public void SendMessageUpwards(string methodName) { go.SendMessageUpwards(methodName); }
        public void SendMessageUpwards(string methodName, object value) { go.SendMessageUpwards(methodName, value); }
        public void SendMessageUpwards(string methodName, SendMessageOptions options) { go.SendMessageUpwards(methodName, options); }
        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options) { go.SendMessageUpwards(methodName, value, options); }

        // Unity 4 shortcuts.
        public Renderer renderer { get { return go.renderer; } }
        public GUITexture guiTexture { get { return go.guiTexture; } }
    }

    public class Behaviour : Component
    {
        internal bool enabledSelf = true;

        /// <summary>Turning it off calls OnDisable (coroutines keep running, as in Unity); on, OnEnable.</summary>
        public bool enabled
        {
            get { return enabledSelf; }
            set
            {
                if (enabledSelf == value) return;
                enabledSelf = value;
                if (go != null) PlayerLoop.Refresh(this);
            }
        }
        internal override bool IsEnabled { get { return enabledSelf; } }
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) { return Coroutines.Start(this, routine); }
        public void StopAllCoroutines() { Coroutines.StopAll(this); }
    }
}
