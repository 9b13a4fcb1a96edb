using System;
using System.Linq;
using System.Reflection;
using Car;
using Control;
using Dreamteck.Splines;
using Game;
using jalriNor.Cs;
using Song.Unity.UI;
using SpeedCar.FingerInput;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    /// <summary>
    /// The host's prefabs, and a "playing" scene with the parts a run needs that host/ does not
    /// place yet (the car's inspector wiring, the maps and track pieces, which are authored
    /// content): the endless maps each get a blue and a red barrier in the middle lane.
    /// </summary>
    static void StartPlaying()
    {
        TestHost.Fresh();
        Host.HostSetup.Register();
        Singleton<GlobalData>.Instance.isFromLaunch = true;
        foreach (string map in Config.JsonConfig.JsonConfig.Instance.endlessJson.GetMaps(0))
            UnityPlayer.RegisterPrefab("Prefabs/Map/" + map, go =>
            {
                go.AddComponent<Map>();
                var road = go.AddComponent<SplineComputer>();
                road.space = SplineComputer.Space.Local;
                road.SetPoints(new[] { new SplinePoint(Vector3.zero), new SplinePoint(new Vector3(0, 0, 600)) });
                go.AddComponent<MeshRenderer>().sharedMaterial = new Material();
                var section = go.AddComponent<LevelSection>();
                // Unity's serializer gives a component empty lists.
                foreach (FieldInfo list in typeof(LevelSection).GetFields().Where(f => f.FieldType.IsGenericType && f.GetValue(section) == null))
                    list.SetValue(section, Activator.CreateInstance(list.FieldType));
                section.listBuckets.Add(Bucket(50, ColorState.BLUE));
                section.listBuckets.Add(Bucket(80, ColorState.RED));
            });
        UnityPlayer.RegisterPrefab("Prefabs/Other/duanqiao_" + GameContext.Instance.road_config.Substring(4),
            go => new GameObject("piece").AddComponent<MeshRenderer>().transform.parent = go.transform);
        UnityPlayer.RegisterPrefab("Prefabs/Barrier/EndPoint", go => new GameObject("item").transform.parent = go.transform);
        foreach (ColorState color in new[] { ColorState.BLUE, ColorState.RED })
        {
            ColorState c = color;
            UnityPlayer.RegisterPrefab("Prefabs/Barrier/" + Utils.GetBarrierName(c), go =>
            {
                var item = new GameObject("item");
                item.transform.parent = go.transform;
                item.AddComponent<BoxCollider>().isTrigger = true;
                item.AddComponent<BarrierBucket>().ColorState = c;
            });
        }
        foreach (jalriNor.Excel.TailConfig tail in GameModel.Instance.model.SelectAll<jalriNor.Excel.TailConfig>())
            UnityPlayer.RegisterPrefab(tail.path, go => go.AddComponent<LineRenderer>().sharedMaterial = new Material());
        UnityPlayer.RegisterScene("playing", () =>
        {
            new GameObject("_UIManager").AddComponent<SpeedCarUIManager>();
            var cam = new GameObject("MainCamera");
            cam.tag = "MainCamera";
            cam.AddComponent<Camera>();
            new GameObject("skybox01").AddComponent<MeshRenderer>().sharedMaterial = new Material();
            new GameObject("_ColorThemeManager").AddComponent<ColorThemeManager>();
            new GameObject("ThemeColorConfig").AddComponent<ThemeColorConfig>();
            new GameObject("DecorManager").AddComponent<DecorManager>().mapsL3.Add(new DecorMap());
            new GameObject("FingerInput").AddComponent<SpeedCarFingerInput>();
            var car = new GameObject("Car");
            car.tag = "Car";
            var carTrans = new GameObject("CarTrans").transform;
            carTrans.parent = car.transform;
            cam.transform.parent = car.transform;
            car.AddComponent<MyFollower>().carTrans = carTrans;
            car.AddComponent<Animator>();
            car.AddComponent<CarBlink>();
            car.AddComponent<CarBehavior>();
            car.AddComponent<CarApperance>().carTrans = carTrans;
            car.AddComponent<CarManager>().carTrans = carTrans;
            new GameObject("_GameManager").AddComponent<GameManager>();
        });
        UnityPlayer.LoadScene("playing");
        UnityPlayer.Frame();
    }

    static LevelSection.BarrierBallItem Bucket(float z, ColorState mid)
    {
        return new LevelSection.BarrierBallItem { z = z, leftState = ColorState.NONE, midState = mid, rightState = ColorState.NONE, rightMost = ColorState.NONE };
    }

    [Fact]
    public void BarrierHitScoresOrFailsTest()
    {
        StartPlaying();
        GameManager game = GameManager.Instance;
        game.GoEndless();
        // What a tap on the main page does once the tutorial is done.
        game.currentGameMode.ShowInGameUI();
        game.StartGame();
        UnityPlayer.Frame();
        Collider carBody = game.Car.GetComponentsInChildren<BoxCollider>().First(c => c.tag == "Car");
        LevelSection section = game.Car.curLevelSection;

        // The car is blue: the blue barrier scores and the run goes on.
        section.listBuckets[0].barrierBallMid.GetComponentInChildren<BarrierBucket>().SendMessage("OnTriggerEnter", carBody);
        Assert.Equal(1, GameContext.Instance.level_score);
        Assert.True(game.Car.IsPlaying);

        // The red barrier crashes the car; half a second later the revive offer shows.
        section.listBuckets[1].barrierBallMid.GetComponentInChildren<BarrierBucket>().SendMessage("OnTriggerEnter", carBody);
        Assert.False(game.Car.IsPlaying);
        Assert.True(game.isGameFinished);
        UnityPlayer.RunSeconds(0.6f);
        Assert.False(UIManager.Instance.GetPage("PageRevive_B").IsClose());
    }
}
