/// <summary>
/// Direction a ranking entry moved: unchanged, up or down.
/// </summary>
public enum RankingState
{
    STAY,
    UP,
    DOWN
}
