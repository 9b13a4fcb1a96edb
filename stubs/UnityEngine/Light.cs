// Stand-in for UnityEngine.Light, LensFlare, LODGroup and LOD (Unity engine): inert, keeping the values set on them.
namespace UnityEngine
{
    public class Light : Behaviour
    {
    }

    public class LensFlare : Behaviour
    {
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

        public float size { get; set; } = 1f;

        public void SetLODS(LOD[] lods) { m_LODs = (LOD[])lods.Clone(); }
    }
}
