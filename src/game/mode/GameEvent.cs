namespace game.mode
{
    /// <summary>
    /// Happenings of a run that GameEventHandler hands to the sound and to the mode controller.
    /// </summary>
    public enum GameEvent
    {
        None,
        CollideRed,
        CollideBlue,
        CollideYellow,
        CollideSpecialRed,
        CollideSpecialBlue,
        CollideSpecialYellow,
        CollideScoreEmtpy,
        Miss,
        ChangeColor,
        ChangeColorLanded,
        OnNewRoad,
        CollideGas,
        CollideCoin,
        OnEndPoint,
        SpeedUp,
        OnWin,
        OnFail,
    }
}
