/// <summary>
/// Two vehicle unlock kinds, DIAMOND 0 and IAP 1.
/// </summary>
public enum TypeUnlockVehicle
{
    DIAMOND,
    IAP
}
