/*
 * Base for components that ObjectPool resets each time it hands out their object.
 */
using UnityEngine;
namespace Song.Unity.GameObjects
{
    public abstract class RecycleObj : MonoBehaviour
    {
        public abstract void Reset();
    }
}
