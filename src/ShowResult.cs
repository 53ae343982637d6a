/// <summary>
/// How a rewarded ad ended: watched to the end, skipped or failed.
/// </summary>
public enum ShowResult
{
    Finished,
    Skipped,
    Failed
}
