// Stand-in for UnityEngine.LayerMask (Unity engine): the layer names are a fixed table giving stable indices.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "che", "map", "particle_effect", "skin", "ui_road", "up",
        };

        /// <summary>The index of a named layer, -1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return System.Array.IndexOf(s_Names, layerName);
        }
    }
}
