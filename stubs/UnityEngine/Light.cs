// Stand-in for UnityEngine.Light, LightType, LensFlare, LODGroup and LOD (Unity engine): inert, keeping the values set on them.
namespace UnityEngine
{
    public enum LightType
    {
        Spot = 0,
        Directional = 1,
        Point = 2,
    }

    public class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public int cullingMask { get; set; } = -1;
    }

    public class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public struct LOD
    {
        public float screenRelativeTransitionHeight;
        public Renderer[] renderers;

        public LOD(float screenRelativeTransitionHeight, Renderer[] renderers)
        {
            this.screenRelativeTransitionHeight = screenRelativeTransitionHeight;
            this.renderers = renderers;
        }
    }

    public class LODGroup : Component
    {
        LOD[] m_LODs = new LOD[0];

        public bool enabled { get; set; } = true;
        public float size { get; set; } = 1f;
        public Vector3 localReferencePoint { get; set; }
        public int lodCount { get { return m_LODs.Length; } }

        public LOD[] GetLODs() { return (LOD[])m_LODs.Clone(); }
        public void SetLODS(LOD[] lods) { m_LODs = (LOD[])lods.Clone(); }
        public void SetLODs(LOD[] lods) { SetLODS(lods); }
        public void RecalculateBounds() { }
    }
}
