/// <summary>
/// A fixed list of version strings; readonly stops the array from being replaced, not its entries
/// from being changed.
/// </summary>
public static class ConfigInGame
{
    public static readonly string[] UPDATE_VERSION_NEED_CHANGE =
    {
        "1.4",
        "1.6",
        "1.7",
        "1.8",
        "1.8.2",
        "13",
        "15",
        "16",
        "14",
        "27",
        "28",
        "29",
        "30"
    };
}
