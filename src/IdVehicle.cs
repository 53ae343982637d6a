/// <summary>
/// Vehicle ids: NONE is -1, and VEHICLE1 to VEHICLE9 run from 10 to 18.
/// </summary>
public enum IdVehicle
{
    NONE =-1,
    VEHICLE1= 10,
    VEHICLE2,
    VEHICLE3,
    VEHICLE4,
    VEHICLE5,
    VEHICLE6,
    VEHICLE7,
    VEHICLE8,
    VEHICLE9,
}
