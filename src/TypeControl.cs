/// <summary>
/// Two steering modes, SWIPE 0 and HANDLE 1.
/// </summary>
public enum TypeControl
{
    SWIPE,
    HANDLE
}
