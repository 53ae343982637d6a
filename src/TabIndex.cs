/// <summary>
/// Tab numbers, each also the main screen page it scrolls to.
/// </summary>
public enum TabIndex
{
    LOBBY = 0,
    GEM_SHOP = 1,
    CREW = 2,
    RANKING = 3
}
