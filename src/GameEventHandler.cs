using Control;
using game.mode;
using Song.Unity;

/// <summary>
/// Hands each game event to its listeners: the sound (and vibration) of SoundManager, then the
/// current mode controller, which scores and ends the run.
/// </summary>
public class GameEventHandler : SingletonScript<GameEventHandler>
{
    public void Notify(GameEvent gameEvent, params object[] args)
    {
        SoundManager.Instance.OnGameEvent(gameEvent);
        SingletonScript<GameManager>.Instance.currentGameMode.OnGameEvent(gameEvent);
    }
}
