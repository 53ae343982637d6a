/// <summary>
/// Result codes: SUCCESS is 1 and every other outcome is negative.
/// </summary>
public enum CODE
{
    SUCCESS = 1,
    NOT_EXIST = -1,
    FAIL = -2,
    NOT_ENOUGH_COIN = -3,
    NOT_ENOUGH_DIAMOND = -4,
    NOT_ENOUGH_CARD = -5,
    MAX_LEVEL = -6,
    MAX_RANK = -7
}
