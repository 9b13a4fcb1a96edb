// Stand-in for UnityEngine.LayerMask (Unity engine): a layer bit mask; the layer names are a fixed table.
namespace UnityEngine
{
    public struct LayerMask
    {
        static readonly string[] s_Names =
        {
            "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI", "", "",
            "che", "map", "particle_effect", "skin", "ui_road", "up",
        };

        int m_Mask;

        public int value { get { return m_Mask; } set { m_Mask = value; } }

        public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
        public static implicit operator LayerMask(int intVal) { return new LayerMask { m_Mask = intVal }; }

        /// <summary>The index of a named layer, -1 for a name not in the table.</summary>
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName)) return -1;
            return System.Array.IndexOf(s_Names, layerName);
        }

        public static string LayerToName(int layer)
        {
            return layer >= 0 && layer < s_Names.Length ? s_Names[layer] : "";
        }

        public static int GetMask(params string[] layerNames)
        {
            int mask = 0;
            foreach (string name in layerNames)
            {
                int layer = NameToLayer(name);
                if (layer != -1) mask |= 1 << layer;
            }
            return mask;
        }
    }
}
