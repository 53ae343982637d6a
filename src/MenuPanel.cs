/// <summary>
/// Names one panel, C_RESULT, holding CREW_CHEST_RESULT's integer value.
/// </summary>
public enum MenuPanel
{
    C_RESULT = (int)IndexExtraUIObject.CREW_CHEST_RESULT
}
