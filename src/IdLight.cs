/// <summary>
/// Four light ids, Light1 to Light4, numbered 0 to 3.
/// </summary>
public enum IdLight
{
    Light1,
    Light2,
    Light3,
    Light4
}
