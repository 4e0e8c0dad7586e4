// Stand-in for Unity's engine: Transform (local TRS, hierarchy, world conversions, Find by path).
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Imitates Unity's Transform: local position, rotation and scale are composed up a parent
    /// chain into world values, reparenting can keep the world pose, and children are found by name
    /// or by slash path.
    /// </summary>
    public class Transform : Component
    {
        internal Transform parentTr;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 lp;
        Quaternion lr = Quaternion.identity;
        Vector3 ls = Vector3.one;

        internal Transform() { }

        public Vector3 localPosition { get { return lp; } set { lp = value; } }
        public Quaternion localRotation { get { return lr; } set { lr = value; } }
        public Vector3 localScale { get { return ls; } set { ls = value; } }
        public Vector3 localEulerAngles { get { return lr.eulerAngles; } set { lr = Quaternion.Euler(value); } }

        public Vector3 position
        {
            get { return parentTr == null ? lp : parentTr.TransformPoint(lp); }
            set { lp = parentTr == null ? value : parentTr.InverseTransformPoint(value); }
        }
        public Quaternion rotation
        {
            get { return parentTr == null ? lr : parentTr.rotation * lr; }
            set { lr = parentTr == null ? value : Quaternion.Inverse(parentTr.rotation) * value; }
        }
        /// <summary>Approximate, as Unity's: scales multiplied up the chain, rotation ignored.</summary>
        public Vector3 lossyScale { get { return parentTr == null ? ls : Vector3.Scale(parentTr.lossyScale, ls); } }

        /// <summary>Setting it keeps the world position, rotation and scale, like Unity's.</summary>
        public Transform parent { get { return parentTr; } set { Reparent(value, true); } }

        internal void Reparent(Transform p, bool keepWorld)
        {
            if (ReferenceEquals(p, parentTr)) return;
            for (Transform t = p; t != null; t = t.parentTr)
                if (ReferenceEquals(t, this)) { Debug.LogError("Cannot parent '" + name + "' under itself or a child."); return; }
            Vector3 wp = position, ws = lossyScale;
            Quaternion wr = rotation;
            if (parentTr != null) parentTr.children.Remove(this);
            parentTr = p;
            if (p != null) p.children.Add(this);
            if (keepWorld)
            {
                position = wp;
                rotation = wr;
                Vector3 ps = p == null ? Vector3.one : p.lossyScale;
                ls = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
            }
            GameObject.Reparented(gameObject);
        }

        static float Div(float a, float b) { return b == 0f ? a : a / b; }

        public Vector3 TransformPoint(Vector3 p)
        {
            Vector3 v = lp + lr * Vector3.Scale(ls, p);
            return parentTr == null ? v : parentTr.TransformPoint(v);
        }
        public Vector3 InverseTransformPoint(Vector3 p)
        {
            if (parentTr != null) p = parentTr.InverseTransformPoint(p);
            Vector3 v = Quaternion.Inverse(lr) * (p - lp);
            return new Vector3(Div(v.x, ls.x), Div(v.y, ls.y), Div(v.z, ls.z));
        }

        /// <summary>Moves along the object's own axes.</summary>
        public void Translate(float x, float y, float z) { position += rotation * new Vector3(x, y, z); }

        /// <summary>Turns about the object's own axes.</summary>
        public void Rotate(Vector3 eulerAngles) { lr = lr * Quaternion.Euler(eulerAngles); }
        public int childCount { get { return children.Count; } }
        public Transform GetChild(int index) { return children[index]; }

        /// <summary>A direct child by name, or a path "a/b" down the hierarchy; inactive children too.</summary>
        public Transform Find(string name)
        {
            Transform t = this;
            foreach (string part in name.Split('/'))
            {
                Transform next = null;
                foreach (Transform c in t.children) if (c.name == part) { next = c; break; }
                if (next == null) return null;
                t = next;
            }
            return t;
        }
    }
}
