/// <summary>
/// Three named channel values, numbered 0 to 2.
/// </summary>
public enum Channel
{
    Mi,
    Oppo,
    Vivo,
}
