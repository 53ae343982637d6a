/// <summary>
/// Two bullet wave kinds, NORMAL 0 and HOMING 1.
/// </summary>
public enum TypeWaveBullet
{
    NORMAL,
    HOMING
}
