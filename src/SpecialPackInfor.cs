using System;

/// <summary>
/// One sale tier of a special pack: its store package, sale price, the label of the discount and
/// how long the sale lasts.
/// </summary>
[Serializable]
public class SpecialPackInfor
{
    public int packageStringIndex;
    public float newPrice;
    public string percentSaleOff;
    public int hourAvailable;
    public int minuteAvailable;
    public int secondAvailable;
}
