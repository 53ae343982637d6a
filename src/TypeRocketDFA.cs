/// <summary>
/// Three rocket colours: Red 0, Green 1, Yellow 2.
/// </summary>
public enum TypeRocketDFA
{
    Red,
    Green,
    Yellow
}
