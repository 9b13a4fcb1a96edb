/*
 * Loads one asset from Resources asynchronously in its Excec coroutine, then hands the asset and a
 * stored position to a callback. Without a callback, it instantiates the asset as a GameObject at
 * that position. GetProgress and GetWeight report this step to whatever runs IProcess steps.
 */
using System;
using System.Collections;
using UnityEngine;
using Object = UnityEngine.Object;
namespace brinenor.scene
{
    public class ResourcesLoadProcess : IProcess {
        public delegate void FinishedLoad(Object o, Vector3 position);
        private string prefabPath;
        private Vector3 position;
        private int weight;
        private ResourceRequest req;
        private bool isFinished;
        private FinishedLoad onFinishedLoad;
        public ResourcesLoadProcess(int weight, string prefabPath, Vector3 position, FinishedLoad onFinishedLoad = null) {
            this.prefabPath = prefabPath;
            this.position = position;
            this.weight = weight;

            if (onFinishedLoad == null) {
                this.onFinishedLoad = (o, pos) => {
                    GameObject go = Object.Instantiate(o) as GameObject;
                    go.transform.position = pos;
                };
            }
            else
                this.onFinishedLoad = onFinishedLoad;
        }
        #region IProcess implementation

        public IEnumerator Excec() {
            isFinished = false;

            req = Resources.LoadAsync(prefabPath);
            while(!req.isDone) {
                yield return null;
            }

            if (onFinishedLoad != null)
                onFinishedLoad(req.asset, position);
            else
                Debug.Log ("onFinished null + " + prefabPath);

            isFinished = true;
            yield return null;
        }


        public float GetProgress() {
            // Loading fills 70% and running the callback adds the last 30%. At load progress 0.5
            // this returns 0.35, and it returns 1.0 once Excec has run the callback. Before Excec
            // starts, it is 0.
            return req == null ? 0 : req.progress * 0.7f + (!isFinished ? 0 : 0.3f);
        }

        public int GetWeight() {
            return weight;
        }
        #endregion
    }
}
