using System;
using System.Collections.Generic;
using System.Linq;
using Barrier;
using Car;
using Control;
using DorraTo.ScreenEffect;
using Dreamteck.Splines;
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
                // The car: its bodies and tails go under CarTrans, the main camera rides with it.
                var car = Root("Car");
                car.tag = "Car";
                var carTrans = car.transform.Find("CarTrans");
                var camera = car.transform.Find("MainCamera").gameObject;
                camera.tag = "MainCamera";
                camera.AddComponent<Camera>();
                camera.AddComponent<GrayScale>();
                car.transform.Find("CarLight").gameObject.AddComponent<Light>();
                car.AddComponent<Animator>();
                car.AddComponent<MyFollower>().carTrans = carTrans;
                car.AddComponent<CarBlink>();
                car.AddComponent<CarBehavior>();
                car.AddComponent<CarApperance>().carTrans = carTrans;
                car.AddComponent<CarManager>().carTrans = carTrans;
                Root("StageManager").AddComponent<StageManager>();
                Root("ThemeColorConfig").AddComponent<ThemeColorConfig>();
                // One roadside layout per lane type, with no pieces.
                var decor = Root("DecorManager").AddComponent<DecorManager>();
                decor.mapsL3.Add(new DecorMap());
                decor.mapsL4.Add(new DecorMap());
                Root("BlockManager").AddComponent<BlockManager>();
                Root("SpeedCarFingerInput").AddComponent<SpeedCarFingerInput>();
                Root("_ColorThemeManager").AddComponent<ColorThemeManager>().skyRenderer = Root("skybox01").AddComponent<MeshRenderer>();
                Root("TriggerContacts").AddComponent<TriggerContacts>();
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
            // Unity's serializer gives the shop dialog's label lists empty.
            UnityPlayer.RegisterPrefab("Prefabs/UIPage/" + UIConfig.DlgIAP, go =>
            {
                var iap = go.AddComponent<DlgIAP>();
                iap.contexts = new System.Collections.Generic.List<UILabel>();
                iap.prices = new System.Collections.Generic.List<UILabel>();
            });
            // The preview roads (RoadConfig.uiPath) are drawn with a material the shop tints.
            foreach (var road in new[] { "road1", "road2", "road3" })
                UnityPlayer.RegisterPrefab("Prefabs/UIRoad/" + road, go => go.AddComponent<MeshRenderer>().sharedMaterial = new Material());
            RegisterTrack();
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

        /// <summary>
        /// The run's authored pieces: the road sections, the barriers of each colour and style, the
        /// end point, the bridge pieces at a road's start and end (one per road skin), and the car
        /// bodies of each car and colour.
        /// </summary>
        static void RegisterTrack()
        {
            foreach (var tier in new[] { "Map0", "Map1", "Map2", "Map3", "Map4" })
                foreach (var variant in new[] { "_1", "_2" })
                    UnityPlayer.RegisterPrefab("Prefabs/Map/" + tier + variant, RoadSection);
            foreach (var color in new[] { ColorState.RED, ColorState.YELLOW, ColorState.BLUE })
                foreach (var style in new[] { "", "_candy", "_penqi" })
                {
                    var c = color;
                    UnityPlayer.RegisterPrefab("Prefabs/Barrier/" + c.ToString().ToLower() + "Barrier" + style, go => ColorBarrier(go, c));
                }
            UnityPlayer.RegisterPrefab("Prefabs/Barrier/EndPoint", go =>
            {
                var item = go.transform.Find("item").gameObject;
                Trigger(item, new Vector3(GameConfig.MOVE_WIDTH, 1, 1));
                item.AddComponent<EndPoint>();
            });
            foreach (var road in new[] { "1", "2", "3" })
                UnityPlayer.RegisterPrefab("Prefabs/Other/duanqiao_" + road, go => go.transform.Find("piece").gameObject.AddComponent<MeshRenderer>());
            foreach (var id in Enumerable.Range(1, 8).Concat(Enumerable.Range(31, 7)))
                foreach (var color in new[] { "red", "yellow", "green" })
                    UnityPlayer.RegisterPrefab("Prefabs/Car/car" + id + "_" + color, CarBody);
        }

        /// <summary>
        /// A straight road section 300 long: from 50 on, every 50 a row of barriers, blue in the
        /// middle lane (with the tutorial's arrow) and red in the side lanes.
        /// </summary>
        static void RoadSection(GameObject go)
        {
            go.AddComponent<Map>();
            var road = go.AddComponent<SplineComputer>();
            road.space = SplineComputer.Space.Local;
            road.SetPoints(new[] { new SplinePoint(Vector3.zero), new SplinePoint(new Vector3(0, 0, 300)) });
            go.AddComponent<MeshRenderer>();
            var section = go.AddComponent<LevelSection>();
            for (int z = 50; z < 300; z += 50)
                section.listBuckets.Add(new LevelSection.BarrierBallItem { z = z, leftState = ColorState.RED, midState = ColorState.BLUE, rightState = ColorState.RED, rightMost = ColorState.NONE, arrow = true });
        }

        /// <summary>
        /// A barrier: the piece the car hits, which the section moves into its lane, and the
        /// trigger across the road that tells a lone barrier passed.
        /// </summary>
        static void ColorBarrier(GameObject go, ColorState color)
        {
            var item = go.transform.Find("item").gameObject;
            Trigger(item, Vector3.one);
            var bucket = item.AddComponent<BarrierBucket>();
            bucket.ColorState = color;
            var miss = go.transform.Find("miss").gameObject;
            Trigger(miss, new Vector3(GameConfig.MOVE_WIDTH, 1, 1));
            bucket.miss = miss.AddComponent<SpecialMiss>();
            bucket.miss.color = color;
        }

        static void Trigger(GameObject go, Vector3 size)
        {
            var box = go.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.size = size;
        }

        /// <summary>A car body: its shell, the one frame of the body's flip-book animation.</summary>
        static void CarBody(GameObject go)
        {
            var shell = go.transform.Find("cheshen").gameObject;
            shell.AddComponent<MeshFilter>();
            go.AddComponent<TankAnim>().frames = new Renderer[] { shell.AddComponent<MeshRenderer>() };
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

    /// <summary>
    /// The physics engine's part in a run: when the car's box (tagged "Car") comes to overlap
    /// another enabled box collider, that collider's object gets OnTriggerEnter with the car's
    /// collider. Boxes are taken along the world axes, sized by BoxCollider.size.
    /// </summary>
    public class TriggerContacts : MonoBehaviour
    {
        readonly HashSet<Collider> touching = new HashSet<Collider>();

        void LateUpdate()
        {
            var boxes = FindObjectsOfType(typeof(BoxCollider)).Cast<BoxCollider>().Where(b => b.enabled).ToList();
            var car = boxes.FirstOrDefault(b => b.tag == "Car");
            var now = car == null ? new List<BoxCollider>() : boxes.Where(b => b.tag != "Car" && Overlap(car, b)).ToList();
            foreach (var box in now)
                if (!touching.Contains(box))
                    box.gameObject.SendMessage("OnTriggerEnter", car, SendMessageOptions.DontRequireReceiver);
            touching.Clear();
            touching.UnionWith(now);
        }

        static bool Overlap(BoxCollider a, BoxCollider b)
        {
            var d = a.transform.position - b.transform.position;
            var s = (a.size + b.size) / 2;
            return Mathf.Abs(d.x) < s.x && Mathf.Abs(d.y) < s.y && Mathf.Abs(d.z) < s.z;
        }
    }
}
