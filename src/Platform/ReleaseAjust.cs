/*
 * Puts three serialized toggles on a singleton that survives scene loads. Each toggle's property
 * setter writes straight to a static flag in Release.
 */
using Song;
using UnityEngine;

namespace Platform {
    public class ReleaseAjust : SingletonComponent<ReleaseAjust> {
        [SerializeField, SetProperty("UnlockAllSkin")]
        bool unlockAllSkin;

        [SerializeField, SetProperty("UnlockAllLevel")]
        bool unlockAllLevel;

        [SerializeField, SetProperty("ShowBuilding")]
        bool showBuilding;

        /// <summary>
        /// The setter writes only Release.loadRoadBuilding and leaves showBuilding unchanged, so
        /// the getter still returns the serialized value after a set. The two properties below
        /// follow the same pattern.
        /// </summary>
        public bool ShowBuilding { get { return showBuilding; } set { Release.loadRoadBuilding = value; } }
        public bool UnlockAllSkin { get { return unlockAllSkin; } set { Release.unlockAllSkin = value; } }
        public bool UnlockAllLevel { get { return unlockAllLevel; } set { Release.unlockAllLevel = value; } }

        protected override void Awake() {
            // The base Awake runs before DontDestroyOnLoad.
            base.Awake();
            GameObject.DontDestroyOnLoad(gameObject);
        }

    }
}
