using System.Linq;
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
}
