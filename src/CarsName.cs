/// <summary>
/// Car names with fixed numeric values; HAPPY_BIRTHDAY_DONUT is pinned to 17.
/// </summary>
public enum CarsName
{
    HAPPY_BIRTHDAY_DONUT = 17
}
