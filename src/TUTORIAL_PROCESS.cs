/// <summary>
/// Tutorial steps shown by MainMenuTutorialManager.ShowTuts; each value equals the
/// MainMenuTutorialProcess step it belongs to, so PRE_CUTSCENE is FAKE_PRE_GAME_PLAY.
/// </summary>
public static class TUTORIAL_PROCESS
{
    public const int TUT_1_1 = 0;
    public const int PRE_CUTSCENE = 1;
    public const int TUT_2_0 = 2;
    public const int TUT_2_1 = 3;
}
