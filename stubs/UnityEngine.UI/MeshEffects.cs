// Stand-in for the engine's UI mesh effects (UnityEngine.UI): BaseMeshEffect, VertexHelper (it holds the vertices and
// triangles the code adds), UIVertex and the colour Gradient effects read.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public abstract class BaseMeshEffect : UIBehaviour
    {
        public abstract void ModifyMesh(VertexHelper vh);
    }

    public class VertexHelper
    {
        readonly List<UIVertex> verts = new List<UIVertex>();
        readonly List<int> indices = new List<int>();

        public int currentVertCount => verts.Count;
        public void Clear() { verts.Clear(); indices.Clear(); }
        public void AddVert(UIVertex v) => verts.Add(v);
        public void AddTriangle(int idx0, int idx1, int idx2) { indices.Add(idx0); indices.Add(idx1); indices.Add(idx2); }
        /// <summary>The triangles' vertices, three per triangle.</summary>
        public void GetUIVertexStream(List<UIVertex> stream)
        {
            stream.Clear();
            foreach (var i in indices) stream.Add(verts[i]);
        }
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Holds only uv0 and uv1, while the engine's vertex also carries uv2 and uv3.
    /// </summary>
    public struct UIVertex
    {
        public Vector3 position;
        public Vector3 normal;
        public Vector4 tangent;
        public Color32 color;
        public Vector4 uv0;
        public Vector4 uv1;
    }

    public struct GradientColorKey
    {
        public Color color;
        public float time;
        public GradientColorKey(Color col, float time) { color = col; this.time = time; }
    }

    /// <summary>Colour keys only (alpha is 1); a new gradient goes from white to white.</summary>
    public class Gradient
    {
        public GradientColorKey[] colorKeys { get; set; } = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };

        public Color Evaluate(float time)
        {
            var keys = colorKeys;
            if (keys == null || keys.Length == 0) return Color.white;
            Color c = keys[keys.Length - 1].color;
            if (time <= keys[0].time) c = keys[0].color;
            else
                for (int i = 1; i < keys.Length; i++)
                    if (time <= keys[i].time)
                    {
                        var a = keys[i - 1]; var b = keys[i];
                        // Always blends linearly between keys, whereas the engine's gradient also
                        // has a Fixed mode and alpha keys.
                        c = Color.Lerp(a.color, b.color, b.time > a.time ? (time - a.time) / (b.time - a.time) : 1f);
                        break;
                    }
            c.a = 1f;
            return c;
        }
    }
}
