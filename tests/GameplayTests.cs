using System.Collections.Generic;
using System.Linq;
using Car;
using Control;
using Song.Unity.GameObjects;
using Song.Unity.UI;
using UnityEngine;
using Xunit;

public class GameplayTests
{
    [Fact]
    public void BarrierHitScoresOrFailsTest()
    {
        TestHost.Start();
        GameManager game = GameManager.Instance;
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

        // A barrier of another colour crashes the car; half a second later the revive offer shows.
        section.listBuckets[1].barrierBallLeft.GetComponentInChildren<BarrierBucket>().SendMessage("OnTriggerEnter", carBody);
        Assert.False(game.Car.IsPlaying);
        Assert.True(game.isGameFinished);
        UnityPlayer.RunSeconds(0.6f);
        Assert.False(UIManager.Instance.GetPage("PageRevive_B").IsClose());
    }

    [Fact]
    public void SectionReloadAndReleaseTest()
    {
        TestHost.Start();
        GameManager game = GameManager.Instance;
        LevelSection section = game.Car.curLevelSection;

        // A moving ball of no colour has no object: reloading and releasing the section pass it by.
        section.listMoveBuckets.Add(new LevelSection.MoveBallItem { ColorState = ColorState.NONE, z = 100 });
        section.ReloadBarrierBall();
        section.ReleaseAllBarrierItems();

        // The end point goes back to the pool once, though the section is released again.
        section.LoadEndPoint();
        section.ReleaseAllBarrierItems();
        GameObject inUse = ObjectPoolMgr.Instance.GetObj("EndPoint");
        section.ReleaseAllBarrierItems();
        Assert.NotSame(inUse, ObjectPoolMgr.Instance.GetObj("EndPoint"));

        // Preloaded again in a race, the section holds one AI node per barrier row and speed pad.
        game.gameMode = GameMode.Race;
        section.PreLoad(1);
        section.PreLoad(1);
        Assert.Equal(section.listBuckets.Count + section.listSpeed.Count, section.aiNodes.Count);
    }

    /// <summary>A new player's endless run, started as a tap on the main page does.</summary>
    static CarManager Run()
    {
        TestHost.Start();
        GameManager.Instance.currentGameMode.ShowInGameUI();
        GameManager.Instance.StartGame();
        UnityPlayer.Frame();
        return GameManager.Instance.Car;
    }

    class Node : BaseAINode
    {
        List<int> lanes;
        public Node(float z, params int[] lanes) { this.z = z; this.lanes = lanes.ToList(); }
        public override List<int> GetPassableLane(ColorState color, LevelSection.LaneType laneType) { return lanes; }
    }

    [Fact]
    public void CarLanesTest()
    {
        CarManager car = Run();
        // The right lane is at the road's edge, and no lane lies beyond it.
        car.SetCarLane(3);
        UnityPlayer.RunSeconds(0.3f);
        Assert.Equal(car.curLevelSection.GetHalfRoadWidth(), car.carTrans.localPosition.x, 3);

        // The AI keeps to the open lane nearest the one it chose last.
        var ai = car.gameObject.AddComponent<CarAI>();
        ai.car = car;
        float z = car.follower.curDistance;
        ai.SetAINodes(new List<BaseAINode> { new Node(z + 1, 2), new Node(z + 2, 0, 2) });
        ai.Play();
        UnityPlayer.RunSeconds(0.5f);
        Assert.Equal(2.25f, car.carTrans.localPosition.x, 3);
    }

    [Fact]
    public void SpeedUpDuringBridgeBoostThenStopTest()
    {
        CarManager car = Run();
        car.CrossBridge();
        UnityPlayer.RunSeconds(0.5f);
        car.OnSpeedUp(10, 200, 1f);
        UnityPlayer.RunSeconds(1.1f);
        // The speed-up has ended; the car stops while the bridge boost still runs.
        car.Stop();
        float speed = car.follower.speed;
        UnityPlayer.RunSeconds(1f);
        Assert.Equal(speed, car.follower.speed);
    }

    [Fact]
    public void DecorResetThroughBarrierTest()
    {
        TestHost.Fresh();
        var go = new GameObject("decor");
        var child = new GameObject("model").transform;
        child.parent = go.transform;
        var sp = go.AddComponent<Dreamteck.Splines.SimpleSplinePositioner>();
        AbsBarrier decor = go.AddComponent<Barrier.Decor>();
        child.localPosition = new Vector3(1, 2, 0);
        sp._position = 30;
        decor.Reset();
        Assert.Equal(Vector3.zero, child.localPosition);
        Assert.Equal(-100, sp._position);
    }

    [Fact]
    public void TailDrawStopAndBlinkTest()
    {
        TestHost.Fresh();
        var go = new GameObject("tail");
        go.AddComponent<MeshFilter>();
        go.AddComponent<MeshRenderer>();
        var tail = go.AddComponent<Tail>();
        // Drawn before its first frame; then it follows the moving car.
        tail.draw();
        UnityPlayer.Frame();
        go.transform.position = new Vector3(0, 0, 1);
        UnityPlayer.Frame();
        Assert.NotEqual(tail.linePoints[0], tail.linePoints[1]);

        // Stopped, it shows no trail and no longer follows.
        tail.stop();
        go.transform.position = new Vector3(0, 0, 2);
        UnityPlayer.Frame();
        Assert.All(tail.linePoints, p => Assert.Equal(new Vector3(0, 0, 1), p));

        // The blink ends halfway with the trail fully shown.
        Material material = go.GetComponent<MeshRenderer>().material;
        tail.Invincible();
        UnityPlayer.RunSeconds(0.1f);
        tail.InvincibleOff();
        Assert.Equal(1f, material.GetFloat("_Alpha"));
    }
}
