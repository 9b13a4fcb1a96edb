using System.Collections;
using Song.Unity.GameObjects;
using player.Util.particle;
using UnityEngine;

namespace Song.Unity.Effect
{
    /// <summary>
    /// Plays pooled effects and gives them back to the pool when they are done.
    /// </summary>
    public class EffectManager : SingletonScript<EffectManager>
    {
        /// <summary>
        /// Takes the effect effectName from the pool, places it under parent at the local pos and
        /// euler, shapes its mesh parts like mesh, plays it and releases it after duration seconds.
        /// </summary>
        public void PlayCollideBucketEffect(string effectName, Vector3 pos, Vector3 euler, Transform parent, float duration, Mesh mesh)
        {
            GameObject effect = ObjectPoolMgr.Instance.GetObj(effectName);
            effect.transform.parent = parent;
            effect.transform.localPosition = pos;
            effect.transform.localEulerAngles = euler;
            foreach (MeshFilter filter in effect.GetComponentsInChildren<MeshFilter>())
            {
                filter.mesh = mesh;
            }
            effect.Play();
            StartCoroutine(ReleaseC(effect, duration));
        }

        IEnumerator ReleaseC(GameObject effect, float duration)
        {
            yield return new WaitForSeconds(duration);
            ObjectPoolMgr.Instance.ReleaseObj(effect);
        }
    }
}
