// Stand-in for Unity's engine: renderers, materials, textures with real pixels, meshes, lights, text and cameras; nothing is drawn.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;

        public Material() { }
        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
        }
    }

    public abstract class Texture : Object
    {
        public abstract int width { get; }
        public abstract int height { get; }
    }

    public class Texture2D : Texture
    {
        int w, h;
        Color[] pixels;

        public Texture2D(int width, int height)
        {
            w = width; h = height;
            pixels = new Color[width * height];
        }

        public override int width { get { return w; } }
        public override int height { get { return h; } }

        // Coordinates wrap (Unity's default Repeat wrap mode); rows run bottom to top.
        public Color GetPixel(int x, int y) { return pixels[Index(x, y)]; }
        public Color[] GetPixels() { return (Color[])pixels.Clone(); }

        public void SetPixels(Color[] colors)
        {
            if (colors.Length != pixels.Length)
                throw new System.ArgumentException("SetPixels: " + colors.Length + " colors for a " + w + "x" + h + " texture");
            pixels = (Color[])colors.Clone();
        }

        /// <summary>Uploads to the GPU in Unity; the pixels here are already the data.</summary>
        public void Apply() { }

        int Index(int x, int y)
        {
            x %= w; if (x < 0) x += w;
            y %= h; if (y < 0) y += h;
            return y * w + x;
        }
    }

    public class Mesh : Object
    {
        Vector3[] m_Vertices = new Vector3[0];
        Color[] m_Colors = new Color[0];

        public Mesh() { }
        internal Mesh(Mesh source)
        {
            name = source.name;
            vertices = source.m_Vertices;
            colors = source.m_Colors;
        }

        /// <summary>Assigning vertices recalculates bounds, as in Unity.</summary>
        public Vector3[] vertices
        {
            get { return (Vector3[])m_Vertices.Clone(); }
            set { m_Vertices = (Vector3[])value.Clone(); RecalculateBounds(); }
        }

        public Color[] colors
        {
            get { return (Color[])m_Colors.Clone(); }
            set { m_Colors = (Color[])value.Clone(); }
        }

        public Bounds bounds { get; set; }

        public void RecalculateBounds()
        {
            if (m_Vertices.Length == 0) { bounds = new Bounds(); return; }
            Vector3 min = m_Vertices[0], max = m_Vertices[0];
            foreach (var v in m_Vertices) { min = Vector3.Min(min, v); max = Vector3.Max(max, v); }
            bounds = new Bounds((min + max) * 0.5f, max - min);
        }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        [System.NonSerialized] bool instanced;

        /// <summary>This filter's own copy of sharedMesh (an empty mesh when none), made on first use.</summary>
        public Mesh mesh
        {
            get
            {
                if (!instanced) { sharedMesh = sharedMesh == null ? new Mesh() : new Mesh(sharedMesh); instanced = true; }
                return sharedMesh;
            }
            set { sharedMesh = value; instanced = true; }
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        [SerializeField] Material[] m_Materials = new Material[1];
        [System.NonSerialized] bool instanced;      // a clone makes its own copies

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { if (m_Materials.Length == 0) m_Materials = new Material[1]; m_Materials[0] = value; }
        }

        /// <summary>This renderer's own copies of its materials (a white one when none), made on first use.</summary>
        public Material material
        {
            get { Instance(); return m_Materials[0]; }
            set { sharedMaterial = value; instanced = true; }
        }

        void Instance()
        {
            if (instanced) return;
            instanced = true;
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            for (int i = 0; i < m_Materials.Length; i++)
                m_Materials[i] = m_Materials[i] == null ? new Material() : new Material(m_Materials[i]) { name = m_Materials[i].name + " (Instance)" };
        }

        /// <summary>World-space box around the MeshFilter's mesh (empty at the position without one).</summary>
        public Bounds bounds
        {
            get
            {
                var f = GetComponent<MeshFilter>();
                if (f == null || f.sharedMesh == null) return new Bounds(transform.position, Vector3.zero);
                Bounds b = f.sharedMesh.bounds;
                Vector3 min = Vector3.one * float.MaxValue, max = Vector3.one * float.MinValue;
                for (int i = 0; i < 8; i++)
                {
                    var c = b.center + Vector3.Scale(b.extents, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    var w = transform.TransformPoint(c);
                    min = Vector3.Min(min, w); max = Vector3.Max(max, w);
                }
                return new Bounds((min + max) * 0.5f, max - min);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Light : Behaviour
    {
        public float intensity = 1f;
    }

    [RequireComponent(typeof(MeshRenderer))]
    public class TextMesh : Component
    {
        public string text = "";
    }

    public class GUITexture : Behaviour
    {
        public Rect pixelInset;
    }

    public class GUI
    {
        /// <summary>Immediate-mode GUI draws nothing here.</summary>
        public static void Label(Rect position, string text) { }
    }

    public enum TransparencySortMode { Default, Perspective, Orthographic }

    /// <summary>
    /// Screen mapping (camera rotation ignored): the camera looks down +z, the screen centre
    /// (Screen.width/2, Screen.height/2) is the camera's x,y, pixelsPerUnit pixels per world unit,
    /// and a screen point's z is the distance along +z from the camera.
    /// </summary>
    public class Camera : Behaviour
    {
        public TransparencySortMode transparencySortMode;
        public float pixelsPerUnit = 32f;

        /// <summary>The first active, enabled camera tagged "MainCamera".</summary>
        public static Camera main
        {
            get
            {
                foreach (Camera c in FindObjectsOfType(typeof(Camera)))
                    if (c.enabled && c.gameObject.activeInHierarchy && c.gameObject.CompareTag("MainCamera")) return c;
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 d = position - transform.position;
            return new Vector3(Screen.width * 0.5f + d.x * pixelsPerUnit, Screen.height * 0.5f + d.y * pixelsPerUnit, d.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 p = transform.position;
            return new Vector3(p.x + (position.x - Screen.width * 0.5f) / pixelsPerUnit,
                               p.y + (position.y - Screen.height * 0.5f) / pixelsPerUnit, p.z + position.z);
        }

        /// <summary>A ray along +z from the camera's plane through the screen point.</summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, 0f)), Vector3.forward);
        }
    }
}
