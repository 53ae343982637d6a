/// <summary>
/// Aliases Rate to the RATE value of IndexExtraUIObject, so both share one number.
/// </summary>
public enum ExtraScreenEnum
{
    Rate = (int)IndexExtraUIObject.RATE
}
