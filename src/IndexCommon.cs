/// <summary>
/// Plain indices from zero to three, with explicit values.
/// </summary>
public enum IndexCommon
{
    INDEX_0 = 0,
    INDEX_1 = 1,
    INDEX_2 = 2,
    INDEX_3 = 3
}
