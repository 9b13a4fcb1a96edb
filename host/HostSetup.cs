using System;
using System.Linq;
using Control;
using DorraTo.ScreenEffect;
using Game;
using Song.Doodle;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The Unity player's part that the authored scenes and prefabs played: the scenes' root
    /// objects, and the prefabs whose component cannot be told from their path.
    /// </summary>
    public static class HostSetup
    {
        /// <summary>The first scene of the build; it only holds EmptyLaunch.</summary>
        public const string LaunchScene = "Launch";

        public static void Register()
        {
            UnityPlayer.RegisterScene(LaunchScene, () => Root("EmptyLaunch").AddComponent<EmptyLaunch>());
            UnityPlayer.RegisterScene("_LaunchGame", () =>
            {
                Root("GameLaunch").AddComponent<GameLaunch>();
                // Kept across loads, so the platform's later messages (server time, purchases) still reach it.
                var unityHandler = Root("SpeedCarUnityHandler");
                unityHandler.AddComponent<DorraTo.UnityExtension.DontDestoryGameObject>();
                unityHandler.AddComponent<SpeedCarUnityHandler>();
                Root("_UnityHandler").AddComponent<UnityHandler>();
                // The scene switch shows the loading page before "playing" loads, so the UI
                // manager starts here and is kept across loads.
                Root("_UIManager").AddComponent<SpeedCarUIManager>().IsDontDestroy = true;
            });
            UnityPlayer.RegisterScene("playing", () =>
            {
                var car = Root("Car");
                car.tag = "Car";
                car.AddComponent<CarManager>();
                var camera = Root("Main Camera");
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                camera.AddComponent<GrayScale>();
                Root("StageManager").AddComponent<StageManager>();
                Root("ThemeColorConfig").AddComponent<ThemeColorConfig>();
                Root("DecorManager").AddComponent<DecorManager>();
                Root("BlockManager").AddComponent<BlockManager>();
                Root("SpeedCarFingerInput").AddComponent<SpeedCarFingerInput>();
                Root("skybox01");
                // The skin preview light the shop and the new-skin dialog switch on.
                var light = Root("_LightManager").AddComponent<LightManager>();
                light.skinCarLight = light.transform.Find("SkinCarLight").gameObject.AddComponent<Light>();
            });
            UnityPlayer.RegisterPrefab("Prefabs/UIPrefab/UI Root", root =>
            {
                root.tag = "UIRoot";
                foreach (var name in new[] { "Normal", "Fixed", "PopUp", "_ScriptMgr", "TopCamera" })
                    root.transform.Find(name);
                root.transform.Find("Camera").gameObject.AddComponent<Camera>();
            });
            var forms = typeof(BaseUIForm).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(BaseUIForm)) && !t.IsAbstract).ToList();
            foreach (var field in typeof(UIConfig).GetFields())
            {
                var name = (string)field.GetValue(null);
                var className = name == UIConfig.FixedLoading ? "FixedLoadingPage" : name == UIConfig.DlgPause ? "PagePause" : name;
                var form = forms.First(t => t.Name == className);
                UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + name, go => go.AddComponent(form));
            }
            // The daily task dialog's row prefabs, set in its inspector.
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + UIConfig.DlgDailyTask, go =>
            {
                var dailyTask = go.AddComponent<UI.UIForms.DlgDailyTask>();
                dailyTask.prefabFull = Resources.Load<GameObject>("Prefabs/UIItem/DailyTaskFull");
                dailyTask.prefabMin = Resources.Load<GameObject>("Prefabs/UIItem/DailyTaskMin");
            });
            // A full row: per coin task a progress bar and a state switch (current, claimed,
            // locked); the car prize's switch (open, locked, claimed, claimable).
            UnityPlayer.RegisterPrefab("Prefabs/UIItem/DailyTaskFull", row =>
            {
                foreach (var name in new[] { "gp_1", "gp_2" })
                {
                    var task = row.transform.Find(name);
                    var progress = task.Find("gp_progress_bg").gameObject;
                    progress.AddComponent<UISlider>().backgroundWidget = progress.AddComponent<UISprite>();
                    task.gameObject.AddComponent<UIControll>().groups = Groups(task, "gp_current", "gp_claimed", "btn_unlock_ad");
                }
                var car = row.transform.Find("gp_3");
                car.gameObject.AddComponent<UIControll>().groups = Groups(car, "gp_open", "gp_lock", "gp_claimed", "gp_claimable");
            });
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + UIConfig.PageSkin, go =>
            {
                go.AddComponent<PageSkin>();
                SkinDisplays(go);
                go.transform.Find("skin_info/lb_used").gameObject.AddComponent<UILabel>().text = "USED";
            });
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + UIConfig.DlgNewSkinUnlock, go =>
            {
                go.AddComponent<DlgNewSkinUnlock>();
                SkinDisplays(go);
            });
            // Unity's serializer gives the shop dialog's label lists empty; each buy button holds
            // its product's labels.
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + UIConfig.DlgIAP, go =>
            {
                var iap = go.AddComponent<DlgIAP>();
                iap.contexts = new System.Collections.Generic.List<UILabel>();
                iap.prices = new System.Collections.Generic.List<UILabel>();
                for (int i = 1; i <= 5; i++)
                {
                    go.transform.Find("Shop_buy_" + i + "/Label_context_" + i);
                    go.transform.Find("Shop_buy_" + i + "/Label_price_" + i);
                }
            });
            // The preview roads (RoadConfig.uiPath) are drawn with a material the shop tints.
            foreach (var road in new[] { "road1", "road2", "road3" })
                UnityPlayer.RegisterPrefab("Prefabs/UIRoad/" + road, go => go.AddComponent<MeshRenderer>().sharedMaterial = new Material());
        }

        /// <summary>
        /// The 3D previews of the skin shop and the new-skin dialog: a car stage, and a road stage
        /// with its car container and its middle, left and right trail renderers.
        /// </summary>
        static void SkinDisplays(GameObject form)
        {
            form.transform.Find("display_car").gameObject.AddComponent<DisplayCar>();
            var road = form.transform.Find("display_road").gameObject.AddComponent<DisplayRoad>();
            road.containerCar = road.transform.Find("container_car");
            var tails = new[] { "tail_mid", "tail_left", "tail_right" }.Select(n => road.transform.Find(n).gameObject).ToArray();
            road.tailRendererMid = tails[0].AddComponent<MeshRenderer>();
            road.tailRendererLeft = tails[1].AddComponent<MeshRenderer>();
            road.tailRendererRight = tails[2].AddComponent<MeshRenderer>();
            road.cachedTail = tails.Select(t => t.AddComponent<Car.CachedMaterialColor>()).ToArray();
        }

        /// <summary>A UIControll's groups: one child of the parent each, by name.</summary>
        static UIControll.ControllGroup[] Groups(Transform parent, params string[] names)
        {
            return names.Select(n => new UIControll.ControllGroup { gameObjects = new[] { parent.Find(n).gameObject } }).ToArray();
        }

        /// <summary>A scene root object standing for authored content.</summary>
        static GameObject Root(string name)
        {
            var go = new GameObject(name);
            UnityPlayer.MarkPlaceholder(go);
            return go;
        }

        /// <summary>Registers the scenes and prefabs and loads the first scene.</summary>
        public static void Start()
        {
            Register();
            UnityPlayer.LoadScene(LaunchScene);
        }
    }
}
