/// <summary>
/// Job id constant for the continue-by-video job, taken as an int from IdJobBase.
/// </summary>
public static class IdJobData
{
    public const int VideoContinue = (int)IdJobBase.USER_CONTINUES;
}
