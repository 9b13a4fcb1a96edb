using UnityEngine;
using jalriNor.Unity.GameObjects;

namespace Song.Unity
{
    public static class UnityHelper
    {
        /// <summary>
        /// Finds a child anywhere below parent by name, depth first; null when there is none.
        /// </summary>
        public static Transform FindTheChildNode(this GameObject parent, string childName)
        {
            return parent.transform.FindChildRecursive(childName);
        }
    }
}
