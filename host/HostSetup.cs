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
                Root("SpeedCarUnityHandler").AddComponent<SpeedCarUnityHandler>();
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
