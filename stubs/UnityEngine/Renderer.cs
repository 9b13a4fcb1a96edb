// Stand-in for UnityEngine.Renderer and its kinds (MeshRenderer, SkinnedMeshRenderer, LineRenderer,
// TrailRenderer), MeshFilter and Mesh (Unity engine): inert, keeping the values set on them.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        Material[] m_Materials = new Material[0];
        bool m_Instanced;

        public bool enabled { get; set; } = true;
        public bool isVisible { get { return enabled && gameObject != null && gameObject.activeInHierarchy; } }
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public int sortingLayerID { get; set; }
        public bool castShadows { get; set; } = true;
        public bool receiveShadows { get; set; } = true;
        public Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set
            {
                if (m_Materials.Length == 0) m_Materials = new Material[1];
                m_Materials[0] = value;
                m_Instanced = false;
            }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); m_Instanced = false; }
        }

        /// <summary>This renderer's own copy of its first material, made on first use.</summary>
        public Material material
        {
            get
            {
                Instance();
                return m_Materials[0];
            }
            set
            {
                sharedMaterial = value;
                m_Instanced = true;
            }
        }

        public Material[] materials
        {
            get
            {
                Instance();
                return (Material[])m_Materials.Clone();
            }
            set
            {
                sharedMaterials = value;
                m_Instanced = true;
            }
        }

        void Instance()
        {
            if (m_Instanced)
                return;
            if (m_Materials.Length == 0) m_Materials = new Material[1];
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material shared = m_Materials[i];
                m_Materials[i] = shared != null ? new Material(shared) { name = shared.name + " (Instance)" } : new Material((Shader)null);
            }
            m_Instanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
        public Mesh sharedMesh { get; set; }
    }

    public class LineRenderer : Renderer
    {
        List<Vector3> m_Positions = new List<Vector3>();

        public bool useWorldSpace { get; set; } = true;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;

        public int positionCount
        {
            get { return m_Positions.Count; }
            set { SetVertexCount(value); }
        }

        public void SetVertexCount(int count)
        {
            while (m_Positions.Count > count) m_Positions.RemoveAt(m_Positions.Count - 1);
            while (m_Positions.Count < count) m_Positions.Add(Vector3.zero);
        }

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
        public Vector3 GetPosition(int index) { return m_Positions[index]; }

        public void SetWidth(float start, float end)
        {
            startWidth = start;
            endWidth = end;
        }

        public void SetColors(Color start, Color end)
        {
            startColor = start;
            endColor = end;
        }
    }

    public class TrailRenderer : Renderer
    {
        public float time { get; set; } = 5f;
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; }
        public bool autodestruct { get; set; }

        public void Clear() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        public Mesh mesh
        {
            get
            {
                if (sharedMesh == null) sharedMesh = new Mesh();
                return sharedMesh;
            }
            set { sharedMesh = value; }
        }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector3[] normals { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public Color[] colors { get; set; } = new Color[0];
        public int[] triangles { get; set; } = new int[0];
        public Bounds bounds { get; set; }
        public int vertexCount { get { return vertices.Length; } }

        public void RecalculateBounds()
        {
            if (vertices.Length == 0)
            {
                bounds = new Bounds();
                return;
            }
            Bounds b = new Bounds(vertices[0], Vector3.zero);
            foreach (Vector3 v in vertices) b.Encapsulate(v);
            bounds = b;
        }

        public void RecalculateNormals() { }
        public void MarkDynamic() { }

        public void Clear()
        {
            vertices = new Vector3[0];
            normals = new Vector3[0];
            uv = new Vector2[0];
            colors = new Color[0];
            triangles = new int[0];
        }
    }
}
