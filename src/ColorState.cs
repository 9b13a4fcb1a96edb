/// <summary>
/// Colour of the car, a barrier or a gate. BLUE is the colour the prefab and config names call
/// green; NONE and Null both mean no colour.
/// </summary>
public enum ColorState
{
    RED,
    YELLOW,
    BLUE,
    RED_SPECIAL,
    YELLOW_SPECIAL,
    BLUE_SPECIAL,
    SCORE_EMPTY,
    NONE,
    Null,
}
