/// <summary>
/// Spawn positions, left edge, right edge and middle, numbered 0 to 2.
/// </summary>
public enum EDGE_SPAWN
{
    EDGE_LEFT,
    EDGE_RIGHT,
    MID
}
