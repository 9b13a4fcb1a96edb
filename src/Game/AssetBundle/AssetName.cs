/*
 * Holds one string constant used as an asset name.
 */
using UnityEngine;

namespace Game.AssetBundle
{
    public class AssetName
    {
        public const string bridge = "prefab_qiao";
    }
}
