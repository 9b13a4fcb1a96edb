/*
 * Switches into a scene as one coroutine: show a loading page, load an empty transit scene, unload
 * unused assets, load the target scene, run the loading helper's preload, then call its finish
 * callback. Each phase writes a 0 to 1 figure into progress, and Update pushes that figure to the
 * loading page every frame while isLoading is set. Only the main scene name starts this sequence;
 * other names just update currentScene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Song.Unity.UI;
using UnityEngine;
using DorraTo;
using jalriNor.Unity;
using Song.Unity;
using yX.Devs;
namespace brinenor.scene
{
    /// <summary>
    /// 配置场景切换
    /// </summary>
    internal class CfgSceneSwicher {
        /// <summary>
        /// 过渡场景名称
        /// </summary>
        public const string Transit = "_Empty";
        /// <summary>
        /// 加载阶段占总进度比例
        /// </summary>
        public const float LoadLevelFactor = 0.9f;
        /// <summary>
        /// 预加载阶段占总进度比例
        /// </summary>
        public const float PreLoadFactor = 1 - LoadLevelFactor;
    }

    /// <summary>
    /// 封装场景切换业务逻辑
    /// </summary>
    public class SceneSwitcher : GlobalSingletonScript<SceneSwitcher> {
        /// <summary>
        /// 当前场景
        /// </summary>
        public string currentScene = SceneName.main;

        /// <summary>
        /// 是否正在加载中
        /// </summary>
        private bool isLoading;
        /// <summary>
        /// Set by DirtyClear when a switch starts, and looked up again in Update if it is null.
        /// </summary>
        private FixedLoadingPage pageLoading;
        /// <summary>
        /// 进度
        /// </summary>
        public float progress;
        void Update() {
            if (!isLoading)
                return;
            if (pageLoading == null)
                pageLoading = UIManager.Instance.GetPage<FixedLoadingPage>();
            pageLoading.UpdateProgress(progress);
        }
        /// <summary>
        /// Sets GlobalData.isFromLaunch before every switch it starts.
        /// </summary>
        public void EnterScene(string sceneName) {
            {
                Game.GlobalData.Instance.isFromLaunch = true;
            }
            Go(sceneName);
        }

        #region private
        void Go(string sceneName) {
            isLoading = false;
            // WaitForSeconds uses scaled time, so resetting timeScale lets the preload waits
            // elapse even if the game was paused.
            Time.timeScale = 1.0f;
            currentScene = sceneName;
            switch (sceneName) {
                case SceneName.main:
                    // StartCoroutine runs EnterC up to its first yield at once, so DirtyClear
                    // shows the page and sets isLoading within this call.
                    StartCoroutine(EnterC<Game.MainLoadingHelper>(sceneName, Game.MainLoadingHelper.Instance));
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Scene work covers the first 90% of progress, split 20% transit, 20% unloading and 60%
        /// target load; preload covers the last 10%. A finished transit gives 0.18 and finished
        /// unloading gives 0.36. The target load at half gives 0.9 × (0.4 + 0.3) = 0.63, and the
        /// target fully loaded gives 0.9.
        /// </summary>
        IEnumerator EnterC<T>(string sceneName, BaseLoadingHelper<T> loadingHelper) where T : SingletonScript<T> {
            DirtyClear();
            float transitShare = 0.2f;
            float unloadShare = 0.2f;
            float levelShare = 1 - transitShare - unloadShare;
            var loadingOperation = Application.LoadLevelAsync(CfgSceneSwicher.Transit);
            while (!loadingOperation.isDone) {
                progress = CfgSceneSwicher.LoadLevelFactor * loadingOperation.progress * transitShare;
                yield return null;
            }

            var unloadUnusedAssets = Resources.UnloadUnusedAssets();
            while (!unloadUnusedAssets.isDone) {
                progress = CfgSceneSwicher.LoadLevelFactor * (transitShare + unloadUnusedAssets.progress * unloadShare);
                yield return null;
            }

            var loadLevelAsync = Application.LoadLevelAsync(sceneName);
            while (!loadLevelAsync.isDone) {
                progress = CfgSceneSwicher.LoadLevelFactor * (transitShare + unloadShare + loadLevelAsync.progress * levelShare);
                yield return null;
            }
            // Yielding the preload's own values lets waits such as WaitForSeconds still take
            // effect inside this outer coroutine.
            var pre = PreLoad(loadingHelper);
            if (pre != null)
                while (pre.MoveNext())
                    yield return pre.Current;

            OnFinished(loadingHelper.OnFinished, sceneName);
        }
        IEnumerator PreLoad<T>(BaseLoadingHelper<T> loadingHelper) where T : SingletonScript<T> {
            var customPreLoad = loadingHelper.PreLoad();
            while (customPreLoad.MoveNext()) {
                // Maps the helper's Progress into the last 10%: a helper at 0.5 gives 0.9 + 0.1 ×
                // 0.5 = 0.95.
                progress = CfgSceneSwicher.LoadLevelFactor + CfgSceneSwicher.PreLoadFactor * loadingHelper.Progress;
                yield return customPreLoad.Current;
            }
            // Holds for five 0.1 second waits, about half a second, before OnFinished runs.
            for (int i = 0; i < 5; ++i) {
                yield return new WaitForSeconds(0.1f);
            }
        }

        /// <summary>
        /// Clearing isLoading stops Update from pushing progress to the loading page.
        /// </summary>
        void OnFinished(System.Action onFinished, string sceneName) {
            isLoading = false;
            if (onFinished != null) onFinished();
            currentScene = sceneName;
            yX.Devs.Logger.D("onfinished");
        }
        /// <summary>
        /// 脏清理
        /// </summary>
        void DirtyClear() {
            pageLoading = UIManager.Instance.Show<FixedLoadingPage>("FixedLoading");
            isLoading = true;
            progress = 0;
        }
        #endregion
    }
}
