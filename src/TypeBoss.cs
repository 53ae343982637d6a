/// <summary>
/// Two boss kinds, DFA 0 and Helios 1.
/// </summary>
public enum TypeBoss
{
    DFA,
    Helios
}
