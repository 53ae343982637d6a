/// <summary>
/// Horizontal directions start at 1, so the default value 0 matches neither.
/// </summary>
public enum DirectionMove{
    RIGHT=1,LEFT = 2
}
