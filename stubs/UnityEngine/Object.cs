// Stand-in for Unity's engine: Object (Unity null, Destroy, Instantiate, FindObject(s)OfType).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

#pragma warning disable SYSLIB0050 // Unity-style [NonSerialized] and [Serializable] checks

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        int id;
        string objectName;
        internal bool destroyed;

        public Object() { InitId(); }
        internal void InitId() { id = ++lastId; }

        public string name { get { return GetName(); } set { SetName(value); } }
        internal virtual string GetName() { return objectName ?? ""; }
        internal virtual void SetName(string value) { objectName = value; }

        public override int GetHashCode() { return id; }
        public override string ToString() { return name + " (" + GetType().FullName + ")"; }

        // Unity null: a destroyed object equals null and is false.
        internal static bool Dead(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool da = Dead(a), db = Dead(b);
            // Two distinct destroyed objects compare equal here, because both count as dead. Unity
            // compares two non-null references by instance ID, so they stay unequal unless they
            // are the same object.
            return da || db ? da && db : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !Dead(o); }
        public override bool Equals(object other)
        {
            if (other != null && !(other is Object)) return false;
            return this == (Object)other;
        }

        /// <summary>Destroyed at the end of the frame (or t seconds later).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (!Dead(obj) && !IsAsset(obj)) PlayerLoop.destroys.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
        }
        public static void DestroyImmediate(Object obj) { if (!Dead(obj) && !IsAsset(obj)) obj.DestroyNow(); }
        internal virtual void DestroyNow() { destroyed = true; }

        static bool IsAsset(Object obj)
        {
            Component c = obj as Component;
            GameObject go = c != null ? c.gameObject : obj as GameObject;
            if (go == null || go.inScene) return false;
            Debug.LogError("Destroying assets is not permitted to avoid data loss.");
            return true;
        }

        public static Object Instantiate(Object original) { return Cloner.Clone(original, null, null); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, position, rotation);
        }

        public static Object FindObjectOfType(Type type)
        {
            Object[] all = FindObjectsOfType(type);
            return all.Length > 0 ? all[0] : null;
        }

        /// <summary>Active scene objects (GameObjects or components) of the type, in an array of that
        /// element type so `as Foo[]` works.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject go in GameObject.scene)
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) found.Add(go);
                foreach (Component c in go.components) if (type.IsInstanceOfType(c)) found.Add(c);
            }
            Object[] result = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), found.Count);
            found.CopyTo(result);
            return result;
        }
    }

    /// <summary>Instantiate's copy, following Unity's serialization: scripts get their public and
    /// [SerializeField] fields of serializable types; engine components and assets get all fields
    /// except [NonSerialized] ones. References to objects inside the cloned hierarchy point at the
    /// clones; [Serializable] classes, arrays and lists are deep-copied.</summary>
    static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            if (Object.Dead(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            Component comp = original as Component;
            GameObject src = comp != null ? comp.gameObject : original as GameObject;
            if (src == null)
            {
                Object copy = (Object)New(original.GetType());
                map[original] = copy;
                CopyFields(original, copy, map);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var pairs = new List<Component>();
            GameObject root = Make(src, null, map, pairs);
            foreach (Component c in pairs) CopyFields(c, map[c], map);
            root.name = src.name + "(Clone)";
            Transform t = root.transform;
            t.localPosition = position ?? src.transform.position;
            t.localRotation = rotation ?? src.transform.rotation;
            t.localScale = src.transform.localScale;
            GameObject.SetScene(root, true);
            PlayerLoop.RefreshTree(root);
            return (Object)map[original];
        }

        static GameObject Make(GameObject src, Transform parent, Dictionary<object, object> map, List<Component> pairs)
        {
            GameObject go = GameObject.CreateAsset(src.name);
            go.tag = src.tag;
            go.selfActive = src.selfActive;
            Transform t = go.transform, st = src.transform;
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (parent != null) t.Reparent(parent, false);
            map[src] = go;
            map[st] = t;
            foreach (Component c in src.components)
            {
                if (c is Transform) continue;
                Component copy = (Component)New(c.GetType());
                go.Attach(copy);
                map[c] = copy;
                pairs.Add(c);
            }
            foreach (Transform child in st.children.ToArray()) Make(child.gameObject, t, map, pairs);
            return go;
        }

        internal static object New(Type t)
        {
            try { return Activator.CreateInstance(t, true); }
            catch (MissingMethodException)
            {
                object o = RuntimeHelpers.GetUninitializedObject(t);
                Object u = o as Object;
                if (!ReferenceEquals(u, null)) u.InitId();
                return o;
            }
        }

        static void CopyFields(object src, object dst, Dictionary<object, object> map)
        {
            for (Type t = src.GetType(); !PlayerLoop.IsEngineBase(t); t = t.BaseType)
            {
                bool eng = t.Assembly == engine;
                foreach (FieldInfo f in t.GetFields(Fields))
                {
                    if (f.IsNotSerialized || f.IsLiteral) continue;
                    if (!eng && (f.IsInitOnly || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)) || !Serializable(f.FieldType, false)))
                        continue;
                    f.SetValue(dst, CopyValue(f.GetValue(src), eng, map));
                }
            }
            Behaviour b = src as Behaviour;
            if (b != null) ((Behaviour)dst).enabledSelf = b.enabledSelf;
        }

        static bool SerializableClass(Type t)
        {
            return (t.Attributes & TypeAttributes.Serializable) != 0 && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
                && (t.Namespace == null || !t.Namespace.StartsWith("System"));
        }

        /// <summary>Field types that Unity serializes on scripts.</summary>
        static bool Serializable(Type t, bool inner)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return !inner && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), true);
            if (t.IsGenericType) return !inner && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], true);
            return (t.IsValueType && t.Assembly == engine) || SerializableClass(t);
        }

        static object CopyValue(object v, bool eng, Dictionary<object, object> map)
        {
            if (v == null) return null;
            object seen;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out seen) ? seen : o;
            Type t = v.GetType();
            if (t.IsValueType || v is string || v is Delegate) return v;
            // Through the map, an array, a list or a [Serializable] class instance that several
            // script fields reach is copied once, and those fields share the copy. Unity's
            // serializer stores such values inline, so after Instantiate each field holds its own
            // separate copy.
            if (map.TryGetValue(v, out seen)) return seen;
            Array a = v as Array;
            if (a != null)
            {
                if (a.Rank != 1) return a.Clone();
                Array b = Array.CreateInstance(t.GetElementType(), a.Length);
                map[v] = b;
                for (int i = 0; i < a.Length; i++) b.SetValue(CopyValue(a.GetValue(i), eng, map), i);
                return b;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                map[v] = l;
                foreach (object e in (IList)v) l.Add(CopyValue(e, eng, map));
                return l;
            }
            if (eng && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary d = (IDictionary)Activator.CreateInstance(t);
                map[v] = d;
                foreach (DictionaryEntry e in (IDictionary)v) d[CopyValue(e.Key, eng, map)] = CopyValue(e.Value, eng, map);
                return d;
            }
            if (!SerializableClass(t) && !(eng && t.Assembly == engine)) return v;
            object c = New(t);
            map[v] = c;
            CopyFields(v, c, map);
            return c;
        }
    }
}
