/// <summary>
/// The tool a word pickup shows.
/// </summary>
public enum WordState
{
    SPANNER,
    HAMMER,
    TOOLKIT,
    SCREW,
    SCREWDRIVER,
    NUT,
    SPRAY,
    BOX,
}
