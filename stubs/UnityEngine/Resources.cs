// Stand-in for Unity's engine: Resources loading prefabs, one JSON file each (format: README.md), as cached assets.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load and LoadAll build prefabs from JSON files under root, a folder beside the
    /// program's base directory, unlike Unity, which loads assets built into the player. Load
    /// normalises the path and returns the cached GameObject when one exists; otherwise
    /// PrefabLoader builds it. Node creates each object, its children and its components, and
    /// queues each component's field block. Build caches the root and only then fills the queued
    /// fields, so a "res:" reference back to the prefab being built finds it; if filling fails, the
    /// cache entry is removed and the error rethrown. Convert turns JSON values into field types:
    /// numbers, strings, enums, vectors, colours and lists, "/path" or "res:Path" references, and
    /// nested objects. Data errors are thrown as InvalidDataException, naming the file and key.
    /// </summary>
    public class Resources
    {
        public static string root = Path.Combine(System.AppContext.BaseDirectory, "Resources");

        static readonly Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();

        /// <summary>The prefab at root/path.json (cached), or its root's component when type is a Component type; null when missing.</summary>
        public static Object Load(string path, System.Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            GameObject go;
            if (!cache.TryGetValue(path, out go))
            {
                string file = Path.Combine(root, path + ".json");
                if (!File.Exists(file)) return null;
                go = new PrefabLoader(file).Build(path, cache);
            }
            return As(go, systemTypeInstance);
        }

        /// <summary>root/path.json if it exists, else every prefab under folder root/path (recursively, in name order).</summary>
        public static Object[] LoadAll(string path, System.Type systemTypeInstance)
        {
            path = path.Replace('\\', '/').Trim('/');
            var names = new List<string>();
            string dir = Path.Combine(root, path);
            if (File.Exists(dir + ".json")) names.Add(path);
            else if (Directory.Exists(dir))
                foreach (var f in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories))
                {
                    string rel = Path.GetRelativePath(root, f).Replace('\\', '/');
                    names.Add(rel.Substring(0, rel.Length - 5));
                }
            names.Sort(System.StringComparer.Ordinal);
            var list = new List<Object>();
            foreach (var n in names)
            {
                var o = Load(n, systemTypeInstance);
                if (o != null) list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>Loaded prefabs stay cached; nothing to free.</summary>
        public static void UnloadUnusedAssets() { }

        internal static Object As(GameObject go, System.Type t)
        {
            if (typeof(Component).IsAssignableFrom(t)) return go.GetComponent(t);
            return t.IsAssignableFrom(typeof(GameObject)) ? go : null;
        }
    }

    /// <summary>Builds one prefab file; every data error throws naming the file and key.</summary>
    class PrefabLoader
    {
        static readonly Dictionary<string, System.Type> types = new Dictionary<string, System.Type>();
        static readonly HashSet<string> nodeKeys = new HashSet<string> { "name", "active", "tag", "position", "rotation", "scale", "components", "children" };

        readonly string file;
        GameObject root;
        readonly List<(object target, JsonElement fields, string key)> pending = new List<(object, JsonElement, string)>();

        public PrefabLoader(string file) { this.file = file; }

        public GameObject Build(string path, Dictionary<string, GameObject> cache)
        {
            JsonDocument doc;
            try
            {
                doc = JsonDocument.Parse(File.ReadAllText(file), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            }
            catch (JsonException e) { throw Error("", e.Message); }
            using (doc)
            {
                root = Node(doc.RootElement, null, Path.GetFileName(path), "");
                cache[path] = root;     // before the fields, so res: cycles find it
                try
                {
                    foreach (var p in pending) SetMembers(p.target, p.fields, p.key);
                }
                catch { cache.Remove(path); throw; }
            }
            return root;
        }

        GameObject Node(JsonElement e, Transform parent, string defaultName, string key)
        {
            if (e.ValueKind != JsonValueKind.Object) throw Error(key, "expected an object");
            foreach (var p in e.EnumerateObject())
                if (!nodeKeys.Contains(p.Name)) throw Error(key + p.Name, "unknown key");
            JsonElement v;
            string name = e.TryGetProperty("name", out v) ? (string)Convert(v, typeof(string), key + "name") : defaultName;
            var go = GameObject.CreateAsset(name);
            if (parent != null) go.transform.Reparent(parent, false);
            if (e.TryGetProperty("tag", out v)) go.tag = (string)Convert(v, typeof(string), key + "tag");
            go.transform.localPosition = e.TryGetProperty("position", out v) ? (Vector3)Convert(v, typeof(Vector3), key + "position") : Vector3.zero;
            go.transform.localRotation = e.TryGetProperty("rotation", out v) ? (Quaternion)Convert(v, typeof(Quaternion), key + "rotation") : Quaternion.identity;
            go.transform.localScale = e.TryGetProperty("scale", out v) ? (Vector3)Convert(v, typeof(Vector3), key + "scale") : Vector3.one;
            if (e.TryGetProperty("components", out v))
            {
                if (v.ValueKind != JsonValueKind.Object) throw Error(key + "components", "expected an object");
                foreach (var c in v.EnumerateObject())
                {
                    string ck = key + "components." + c.Name;
                    var t = FindType(c.Name);
                    if (t == null || !typeof(Component).IsAssignableFrom(t)) throw Error(ck, "unknown component type '" + c.Name + "'");
                    // Built-in components a RequireComponent already added are reused; scripts are always added.
                    Component comp = typeof(MonoBehaviour).IsAssignableFrom(t) ? null : go.GetComponent(t);
                    if (comp == null || comp.GetType() != t) comp = go.AddComponent(t);
                    pending.Add((comp, c.Value, ck));
                }
            }
            if (e.TryGetProperty("children", out v))
            {
                if (v.ValueKind != JsonValueKind.Array) throw Error(key + "children", "expected an array");
                int i = 0;
                foreach (var c in v.EnumerateArray()) Node(c, go.transform, "GameObject", key + "children[" + i++ + "].");
            }
            if (e.TryGetProperty("active", out v)) go.SetActive((bool)Convert(v, typeof(bool), key + "active"));
            return go;
        }

        static System.Type FindType(string name)
        {
            System.Type t;
            if (types.TryGetValue(name, out t)) return t;
            foreach (var prefix in new[] { "", "UnityEngine." })
                foreach (var asm in System.AppDomain.CurrentDomain.GetAssemblies())
                    if (t == null) t = asm.GetType(prefix + name);
            return types[name] = t;
        }

        void SetMembers(object target, JsonElement fields, string key)
        {
            if (fields.ValueKind != JsonValueKind.Object) throw Error(key, "expected an object");
            var type = target.GetType();
            foreach (var p in fields.EnumerateObject())
            {
                string k = key + "." + p.Name;
                var m = FindMember(type, p.Name);
                if (m == null) throw Error(k, "no public field, [SerializeField] field or settable property '" + p.Name + "' on " + type.Name);
                var f = m as FieldInfo;
                try
                {
                    if (f != null) f.SetValue(target, Convert(p.Value, f.FieldType, k));
                    else ((PropertyInfo)m).SetValue(target, Convert(p.Value, ((PropertyInfo)m).PropertyType, k));
                }
                catch (System.Exception e) when (!(e is InvalidDataException))
                {
                    throw Error(k, (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
                }
            }
        }

        static MemberInfo FindMember(System.Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) return f;
                var p = t.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (p != null && p.GetSetMethod() != null) return p;
            }
            return null;
        }

        object Convert(JsonElement v, System.Type t, string key)
        {
            var under = System.Nullable.GetUnderlyingType(t);
            if (v.ValueKind == JsonValueKind.Null)
            {
                if (t.IsValueType && under == null) throw Error(key, "null for a " + t.Name);
                return null;
            }
            t = under ?? t;
            try
            {
                if (t == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : throw Error(key, "expected a string");
                if (t == typeof(bool)) return v.GetBoolean();
                if (t.IsEnum) return v.ValueKind == JsonValueKind.String ? System.Enum.Parse(t, v.GetString()) : System.Enum.ToObject(t, v.GetInt64());
                if (t == typeof(float) || t == typeof(double)) return System.Convert.ChangeType(v.GetDouble(), t);
                if (t.IsPrimitive) return System.Convert.ChangeType(v.GetInt64(), t);
            }
            catch (System.Exception e) when (!(e is InvalidDataException)) { throw Error(key, e.Message); }
            switch (v.ValueKind)
            {
                case JsonValueKind.Array: return FromArray(v, t, key);
                case JsonValueKind.String: return FromReference(v.GetString(), t, key);
                case JsonValueKind.Object: return FromObject(v, t, key);
            }
            throw Error(key, "cannot make a " + t.Name + " from " + v.ValueKind);
        }

        object FromArray(JsonElement v, System.Type t, string key)
        {
            var n = new List<float>();
            bool numbers = true;
            foreach (var x in v.EnumerateArray())
                if (x.ValueKind == JsonValueKind.Number) n.Add(x.GetSingle()); else numbers = false;
            int c = v.GetArrayLength();
            if (numbers)
            {
                if (t == typeof(Vector2) && c == 2) return new Vector2(n[0], n[1]);
                if (t == typeof(Vector3) && c == 3) return new Vector3(n[0], n[1], n[2]);
                if (t == typeof(Color) && (c == 3 || c == 4)) return new Color(n[0], n[1], n[2], c == 4 ? n[3] : 1f);
                if (t == typeof(Rect) && c == 4) return new Rect(n[0], n[1], n[2], n[3]);
                if (t == typeof(Quaternion) && c == 3) return Quaternion.Euler(n[0], n[1], n[2]);
            }
            System.Type elem = t.IsArray ? t.GetElementType()
                : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (elem == null) throw Error(key, "cannot make a " + t.Name + " from an array of " + c);
            var items = System.Array.CreateInstance(elem, c);
            int i = 0;
            foreach (var x in v.EnumerateArray()) { items.SetValue(Convert(x, elem, key + "[" + i + "]"), i); i++; }
            if (t.IsArray) return items;
            var list = (IList)System.Activator.CreateInstance(t);
            foreach (var x in items) list.Add(x);
            return list;
        }

        /// <summary>"/path" = an object of this prefab; "res:Path" = another prefab through Resources.Load.</summary>
        object FromReference(string s, System.Type t, string key)
        {
            GameObject go;
            if (s.StartsWith("/"))
            {
                var tr = s == "/" ? root.transform : root.transform.Find(s.Substring(1));
                if (tr == null) throw Error(key, "no object '" + s + "' in this prefab");
                go = tr.gameObject;
            }
            else if (s.StartsWith("res:"))
            {
                go = Resources.Load(s.Substring(4), typeof(GameObject)) as GameObject;
                if (go == null) throw Error(key, "no prefab " + Path.Combine(Resources.root, s.Substring(4) + ".json"));
            }
            else throw Error(key, "'" + s + "' is no reference (\"/path\" or \"res:Path\") for a " + t.Name);
            if (!typeof(Object).IsAssignableFrom(t)) throw Error(key, "a reference for a non-Unity " + t.Name);
            var o = t == typeof(Transform) ? go.transform : Resources.As(go, t);
            if (o == null) throw Error(key, "'" + s + "' has no " + t.Name);
            return o;
        }

        object FromObject(JsonElement v, System.Type t, string key)
        {
            if (t == typeof(Texture) || t == typeof(Texture2D)) return MakeTexture(v, key);
            if (t == typeof(RuntimeAnimatorController)) t = typeof(AnimatorController);
            if (t.IsAbstract || typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t) || t == typeof(object) || t == typeof(Object))
                throw Error(key, "cannot make a " + t.Name + " from an object");
            object o = Cloner.New(t);
            SetMembers(o, v, key);
            return o;
        }

        /// <summary>{"name":"t","width":4,"height":4,"color":[r,g,b,a]}: a texture filled with one colour.</summary>
        Texture2D MakeTexture(JsonElement v, string key)
        {
            int w = 1, h = 1;
            Color color = Color.white;
            string name = "";
            foreach (var p in v.EnumerateObject())
            {
                string k = key + "." + p.Name;
                if (p.Name == "width") w = (int)Convert(p.Value, typeof(int), k);
                else if (p.Name == "height") h = (int)Convert(p.Value, typeof(int), k);
                else if (p.Name == "color") color = (Color)Convert(p.Value, typeof(Color), k);
                else if (p.Name == "name") name = (string)Convert(p.Value, typeof(string), k);
                else throw Error(k, "unknown key (a Texture2D takes name, width, height, color)");
            }
            var tex = new Texture2D(w, h) { name = name };
            var px = new Color[w * h];
            for (int i = 0; i < px.Length; i++) px[i] = color;
            tex.SetPixels(px);
            return tex;
        }

        InvalidDataException Error(string key, string message)
        {
            return new InvalidDataException("Resources: " + file + (key.Length > 0 ? ": " + key.TrimEnd('.') : "") + ": " + message);
        }
    }
}
