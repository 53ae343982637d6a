/// <summary>
/// Scenes to open; POPUP_QUIT_GAME shares its number with IndexExtraUIObject.
/// </summary>
public enum TypeOpenScene
{
    POPUP_QUIT_GAME = (int)IndexExtraUIObject.POPUP_QUIT_GAME
}
