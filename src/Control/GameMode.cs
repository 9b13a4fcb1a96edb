namespace Control
{
    /// <summary>
    /// The kind of run. Challenge levels store one of these as an int (ClassicLevel.gameMode):
    /// TimeCircle counts roads and TimeScore counts hits against the clock, Score counts hits
    /// with no clock.
    /// </summary>
    public enum GameMode
    {
        Endless,
        TimeCircle,
        TimeScore,
        Score,
        Race,
    }
}
