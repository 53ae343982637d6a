/*
 * Equality comparer for IdVehicle comparing values directly and hashing by the underlying integer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class IdVehicleEnumComparer : IEqualityComparer<IdVehicle>
{
    public bool Equals(IdVehicle x, IdVehicle y)
    {
        return (x == y);
    }

    public int GetHashCode(IdVehicle x)
    {
        return (int)x;
    }
}
