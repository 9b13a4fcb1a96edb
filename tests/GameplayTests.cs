using System.Linq;
using Control;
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
}
