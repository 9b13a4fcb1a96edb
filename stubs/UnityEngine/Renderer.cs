// Stand-in for UnityEngine.Renderer, MeshRenderer, LineRenderer, MeshFilter and Mesh (Unity engine): inert,
// keeping the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material m_Material;
        bool m_Instanced;

        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }

        /// <summary>On a placeholder object (authored content that is not here) a blank material stands in.</summary>
        public Material sharedMaterial
        {
            get
            {
                if (m_Material == null && gameObject != null && gameObject.IsPlaceholder)
                    m_Material = new Material { name = gameObject.name };
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_Instanced = false;
            }
        }

        /// <summary>This renderer's own copy of its material, made on first use (a blank one if it has none).</summary>
        public Material material
        {
            get
            {
                if (!m_Instanced)
                {
                    Material shared = sharedMaterial;
                    m_Material = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material();
                    m_Instanced = true;
                }
                return m_Material;
            }
            set
            {
                m_Material = value;
                m_Instanced = true;
            }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> m_Positions = new List<Vector3>();

        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public void SetVertexCount(int count)
        {
            while (m_Positions.Count > count) m_Positions.RemoveAt(m_Positions.Count - 1);
            while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class MeshFilter : Component
    {
        Mesh m_Mesh;

        /// <summary>The filter's mesh; a blank one is made when it has none.</summary>
        public Mesh mesh
        {
            get
            {
                if (m_Mesh == null) m_Mesh = new Mesh();
                return m_Mesh;
            }
            set { m_Mesh = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];

        public void RecalculateBounds() { }
        public void MarkDynamic() { }
    }
}
